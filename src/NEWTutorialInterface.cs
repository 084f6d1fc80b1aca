using UnityEngine;

/// <summary>
/// The tutorial overlay of a tutorial level. While a step asks for it, Blockpause holds the pause
/// button.
/// </summary>
public class NEWTutorialInterface : MonoBehaviour
{
    public static NEWTutorialInterface Instance;

    public bool Blockpause;

    /// <summary>
    /// A tutorial is on while its overlay is in the scene.
    /// </summary>
    public static bool isTutorial
    {
        get { return Instance != null; }
    }

    private void Awake()
    {
        Instance = this;
    }
}
