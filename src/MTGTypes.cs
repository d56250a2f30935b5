/// <summary>
/// Plain data for configuring ads: category and template enums, and one struct per ad format that
/// holds an ad unit id plus that format's own options.
/// </summary>
[System.Serializable]
public enum MTGAdCategory
{
    MTGAD_CATEGORY_ALL = 0,
    MTGAD_CATEGORY_GAME = 1,
    MTGAD_CATEGORY_APP = 2,
}

public enum MTGAdTemplateType
{
    /// <summary>
    /// Numbering starts at 2, so a default-initialised value (0) matches neither template.
    /// </summary>
    MTGAD_TEMPLATE_BIG_IMAGE = 2,
    MTGAD_TEMPLATE_ONLY_ICON = 3,
}

public struct MTGInterActiveInfo
{
    public string adUnitId;
}

public struct MTGInterstitialInfo
{
    public string adUnitId;
    public MTGAdCategory adCategory;
}

public struct MTGInterstitialVideoInfo
{
    public string adUnitId;
}

public struct MTGNativeInfo
{
    public string adUnitId;
    public string fb_placement_id;
    public bool autoCacheImage;
    public MTGAdCategory adCategory;
    /// <summary>
    /// Each MTGTemplate pairs a template type with an ad count.
    /// </summary>
    public MTGTemplate[] supportedTemplate;
}

public struct MTGOfferWallAlertTips
{
    public string leftButtonTitle;
    public string rightButtonTitle;
    public string alertContent;
}

public struct MTGOfferWallInfo
{
    public string adUnitId;
    public string userId;
    public MTGOfferWallAlertTips alertTips;
    public MTGAdCategory adCategory;
}

[System.Serializable]
public struct MTGTemplate
{
    public MTGAdTemplateType templateType;
    public int adsNum;
}
