/// <summary>
/// The campaign service client under the name the communication screen uses: the same client as
/// CampaignWrapper (its requests, results and nested types), added to an object like it.
/// </summary>
public class CCampaignWrapper : CampaignWrapper
{
}
