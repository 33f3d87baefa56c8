/// <summary>
/// PlayerPrefs keys of the events of page 2 of the story (showXiongShou, gameOverShow): the page is
/// complete when each one is nonzero. The list is game data that is not in the scripts: events are
/// flagged by name (GameManager.setEventIsOk, read by initEventno from scene object names), and no
/// script says which event belongs to which page, so no member can be given here. With no members
/// the page counts as complete.
/// </summary>
public enum EventName_2page
{
}
