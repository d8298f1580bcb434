/// <summary>
/// Writes the reward into the label, then shows the popup through the base Show.
/// </summary>
public class WinPopup : Popup
{
    public void Show(int reward)
    {
        Label.text = "Reward: " + reward;
        Show();
    }
}
