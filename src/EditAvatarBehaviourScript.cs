using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The avatar panel of the shop window: it shows the avatar the player has stored.
/// </summary>
public class EditAvatarBehaviourScript : MonoBehaviour
{
    public Image Avatar;
    public Sprite[] Avatars;

    public void Init()
    {
        Avatar.sprite = Avatars[PlayerPrefs.GetInt("Avatar", 0)];
    }
}
