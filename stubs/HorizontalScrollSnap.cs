// Small working replacement for the UI Extensions add-on's HorizontalScrollSnap: it sits on the
// ScrollRect's object and lays the content's children out as pages side by side.
using System.Linq;

namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : MonoBehaviour
    {
        public float PageWidth = 800f;

        private Transform Content { get { return GetComponent<ScrollRect>().content; } }

        /// <summary>Detaches the content's children and hands them back.</summary>
        public void RemoveAllChildren(out GameObject[] ChildrenRemoved)
        {
            ChildrenRemoved = Enumerable.Range(0, Content.childCount).Select(i => Content.GetChild(i).gameObject).ToArray();
            foreach (var child in ChildrenRemoved)
                child.transform.SetParent(null);
            UpdateLayout();
        }

        public void UpdateLayout()
        {
            for (int i = 0; i < Content.childCount; i++)
                Content.GetChild(i).localPosition = new Vector3(i * PageWidth, 0f);
        }
    }
}
