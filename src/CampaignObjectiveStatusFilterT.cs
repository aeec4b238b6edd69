/// <summary>
/// Three objective status filter values, numbered 0 to 2 in order.
/// </summary>
public enum CampaignObjectiveStatusFilterT {
    CAMPAIGN_OBJECTIVE_STATUS_ALL,
    CAMPAIGN_OBJECTIVE_STATUS_ACCOMPLISHED,
    CAMPAIGN_OBJECTIVE_STATUS_INCOMPLETE
}
