/// <summary>
/// Carries the chosen level from level selection to the gameplay scene; it creates itself on first
/// use, so no scene needs to hold it.
/// </summary>
public class GameManager
{
    static GameManager instance;
    public int selected_Level;

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }
}
