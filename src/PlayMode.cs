/// <summary>
/// Which mode a run is played in; GameController.PlayMode holds the current one.
/// </summary>
public enum PlayMode
{
    Adventure,
    Story
}
