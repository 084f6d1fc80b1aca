using UnityEngine;

/// <summary>
/// Animates a shop tab button: it stands up when its tab is chosen and turns off when another is.
/// </summary>
public class UIBtnCoinsAnimCtrl : MonoBehaviour
{
    public void StartToStand()
    {
        SetStand(true);
    }

    public void StandToOff()
    {
        SetStand(false);
    }

    private void SetStand(bool stand)
    {
        var animator = GetComponent<Animator>();
        animator.SetBool("STAND", stand);
        animator.SetBool("OFF", !stand);
    }
}
