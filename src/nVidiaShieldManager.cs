/// <summary>
/// Set in the scene when the game runs on an nVidia Shield, which has no mouse cursor.
/// </summary>
public class nVidiaShieldManager : Singleton<nVidiaShieldManager>
{
    public bool activated;
}
