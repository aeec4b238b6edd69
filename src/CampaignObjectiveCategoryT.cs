/// <summary>
/// Objective categories: GENERAL is fixed at 0, so UNCREWED is 1 and CREWED 2.
/// </summary>
public enum CampaignObjectiveCategoryT {
    CAMPAIGN_OBJECTIVE_CATEGORY_GENERAL = 0,
    CAMPAIGN_OBJECTIVE_CATEGORY_UNCREWED,
    CAMPAIGN_OBJECTIVE_CATEGORY_CREWED
}
