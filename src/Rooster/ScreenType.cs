/*
 * Orientation of the more-games list; VERTICAL gets a one-column grid.
 */
namespace Rooster {
	public enum ScreenType {
		HORIZONTAL,
		VERTICAL
	}
}
