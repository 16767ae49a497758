/*
 * Wires each on-screen button's down and up events in Start, so the player, pause manager and
 * buttons must be assigned before Start runs. Down and Jump-style presses map to the player's
 * calls, some with a matching release. The pause button activates the panel's object before
 * calling Show, since the stage builds that panel inactive.
 */
using Rooster;
using UnityEngine;

/// <summary>
/// The on-screen buttons: each one's down and up events drive the player; pause opens the pause
/// panel.
/// </summary>
public class ControllerManager : SingletonGame<ControllerManager>
{
    public Player player;
    public PauseManager pauseManager;
    public tk2dButton btnLeft;
    public tk2dButton btnRight;
    public tk2dButton btnDown;
    public tk2dButton btnJumpLow;
    public tk2dButton btnJumpHigh;
    public tk2dButton btnFire;
    public tk2dButton btnPause;

    private void Start()
    {
        // Handlers are added once per Start. If Start ran again on the same buttons, each press
        // would reach the player twice.
        btnLeft.ButtonDownEvent += source => player.MoveLeft();
        btnLeft.ButtonUpEvent += source => player.MoveLeftUp();
        btnRight.ButtonDownEvent += source => player.MoveRight();
        btnRight.ButtonUpEvent += source => player.MoveRightUp();
        btnDown.ButtonDownEvent += source => player.MoveDown();
        btnJumpLow.ButtonDownEvent += source => player.JumpLow();
        btnJumpLow.ButtonUpEvent += source => player.JumpLowUp();
        btnJumpHigh.ButtonDownEvent += source => player.JumpHight();
        btnJumpHigh.ButtonUpEvent += source => player.JumpHightUp();
        btnFire.ButtonDownEvent += source => player.Fire();
        btnFire.ButtonUpEvent += source => player.FireUp();
        btnPause.ButtonDownEvent += source =>
        {
            pauseManager.gameObject.SetActive(true);
            pauseManager.Show();
        };
    }
}
