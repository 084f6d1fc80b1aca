using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The briefing window before a race: the pack and mission, the target, and the cup and star the
/// level has already given.
/// </summary>
public class CanvasWindow : MonoBehaviour
{
    public static CanvasWindow instance;

    public GameObject ToDoWindow;
    public GameObject Cup;
    public GameObject Star;
    public Text txtTitle;
    public Text txtMission;

    private void Awake()
    {
        instance = this;
    }

    public void Init(int pack, LevelData.Mission mission)
    {
        txtTitle.text = "Pack " + pack + ": " + mission;
    }

    public void ShowToDo(bool isCup, bool isStar, string mission, int target)
    {
        ToDoWindow.SetActive(true);
        Cup.SetActive(isCup);
        Star.SetActive(isStar);
        txtMission.text = mission + " " + target;
    }

    public void HideWindows()
    {
        ToDoWindow.SetActive(false);
    }
}
