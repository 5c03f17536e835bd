/// <summary>
/// Eight paragraph kinds; GetInfoBoxContent renders five of them and skips the three EVENT kinds.
/// </summary>
public enum ParagraphType
{
    TEXT,
    HEADLINE,
    PICTURE,
    WEB_LINK,
    LIST_ELEMENT,
    EVENT_LINK,
    EVENT_BUTTON,
    EVENT_ICON
}
