/// <summary>
/// A saved-state singleton: the first use creates it, and creating it loads what was saved.
/// </summary>
public class ProgressBase<T> where T : ProgressBase<T>, new()
{
    private static T p_instance;

    public static T instance
    {
        get
        {
            if (p_instance == null)
            {
                p_instance = new T();
            }
            return p_instance;
        }
        set { p_instance = value; }
    }
}
