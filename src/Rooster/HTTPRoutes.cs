namespace Rooster {
    public class HTTPRoutes {
        /// <summary>
        /// This is a relative route, meant for the non-`FullUrl` calls that join it onto the base
        /// `url`.
        /// </summary>
        public const string GET_FRIEND_LIST = "users/fblogin";
    }
}
