public class MapPopup : Popup
{
    // The map starts closed.
    public void Init()
    {
        Hide();
    }
}
