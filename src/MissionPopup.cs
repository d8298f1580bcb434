/// <summary>
/// Puts a mission's description into the label; Label must be set first.
/// </summary>
public class MissionPopup : Popup
{
    public void SetMission(string description)
    {
        Label.text = description;
    }
}
