/// <summary>
/// What scene changes hand on: the scene being left.
/// </summary>
public static class SceneCtrl
{
    static public string loadSceneName;
}
