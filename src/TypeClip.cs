/// <summary>
/// Names two clips; cast to int, each value picks its entry in clips.
/// </summary>
public enum TypeClip
{
    musicBoss,
    hidecheck
}
