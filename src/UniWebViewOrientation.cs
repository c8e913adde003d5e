/// <summary>
/// Web view orientation choices, with Portrait 0 and LandScape 1.
/// </summary>
public enum UniWebViewOrientation
{
    Portrait = 0,
    LandScape = 1,
}
