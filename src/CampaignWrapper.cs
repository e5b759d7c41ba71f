using UnityEngine;

/// <summary>
/// Client of the campaign service (present codes): the campaign list, the codes a hand-out campaign
/// gives, and the check of a typed code. Each request is started, polled until it ends (a later
/// frame), then read; a failed one leaves its error for GetError. The service knows the device by
/// the user id of the system save; a device without one is registered first and the id saved
/// (CAMPAIGN_ERROR_SAVEDATA_FAIL when that save fails or the service does not know the id).
/// </summary>
public class CampaignWrapper : MonoBehaviour
{
	public enum Campaign_Error
	{
		CAMPAIGN_ERROR_NONE,
		CAMPAIGN_ERROR_NETWORK,
		CAMPAIGN_ERROR_SERVER_MAINTENACNCE,
		CAMPAIGN_ERROR_SAVEDATA_FAIL,
		CAMPAIGN_ERROR_DIST_NG_MEMBER_ONLY,
		CAMPAIGN_ERROR_AUTH_UNMATCH,
		CAMPAIGN_ERROR_AUTH_ENDED,
		CAMPAIGN_ERROR_AUTH_UNEXIST,
		CAMPAIGN_ERROR_AUTH_USED,
	}

	/// <summary>One campaign: campaignType 0 takes a typed code, 1 hands out codes.</summary>
	public struct CampaignInfoOne
	{
		public string	campaignId;
		public string	campaignName;
		public string	msg1;
		public int		campaignType;
	}

	public struct CampaignInfo
	{
		public int				num;
		public CampaignInfoOne[]	info;
	}

	public struct DistCodeOne
	{
		public string	distCode;
	}

	public struct CampaignDistCode
	{
		public int			num;
		public DistCodeOne[]	data;
	}

	/// <summary>A request in flight: registering first when the device has no user id.</summary>
	class Request
	{
		public System.Func<string, CampaignService.Reply>	send;
		public CampaignService.Reply	reply;
		public bool						registering;
		public bool						saveFailed;
	}

	Request			m_info;
	Request			m_dist;
	Request			m_auth;
	Campaign_Error	m_error;

	public void Init()
	{
		m_info = null;
		m_dist = null;
		m_auth = null;
		m_error = Campaign_Error.CAMPAIGN_ERROR_NONE;
	}

	public string GetLibVersion()
	{
		return CampaignService.Version;
	}

	public Campaign_Error GetError()
	{
		return m_error;
	}

	//-------------------------------------------------------------- campaign list
	public bool StartGetCampaignInfo()
	{
		return SendRequest(ref m_info, CampaignService.GetCampaigns);
	}

	public bool IsEndGetCampaignInfo()
	{
		return IsEnd(m_info);
	}

	/// <summary>The campaigns running now; null when the request failed.</summary>
	public CampaignInfo? GetCampaignInfo()
	{
		CampaignService.Reply reply = Result(m_info);
		if (reply == null) {
			return null;
		}
		CampaignInfo info;
		info.num = reply.campaigns.Count;
		info.info = new CampaignInfoOne[info.num];
		for (int i = 0; i < info.num; i++) {
			info.info[i].campaignId = reply.campaigns[i].id;
			info.info[i].campaignName = reply.campaigns[i].name;
			info.info[i].msg1 = reply.campaigns[i].message;
			info.info[i].campaignType = reply.campaigns[i].type;
		}
		return info;
	}

	//-------------------------------------------------------------- codes handed out
	public bool StartDistCode(string campaignId)
	{
		return SendRequest(ref m_dist, user => CampaignService.DistCode(user, campaignId));
	}

	public bool IsEndDistCode()
	{
		return IsEnd(m_dist);
	}

	/// <summary>The codes the campaign gave this device; null when the request failed.</summary>
	public CampaignDistCode? GetDistCode()
	{
		CampaignService.Reply reply = Result(m_dist);
		if (reply == null) {
			return null;
		}
		CampaignDistCode code;
		code.num = reply.codes.Count;
		code.data = new DistCodeOne[code.num];
		for (int i = 0; i < code.num; i++) {
			code.data[i].distCode = reply.codes[i];
		}
		return code;
	}

	//-------------------------------------------------------------- code check
	public bool StartAuthCode(string campaignId, string code)
	{
		return SendRequest(ref m_auth, user => CampaignService.AuthCode(user, campaignId, code));
	}

	public bool IsEndAuthCode()
	{
		return IsEnd(m_auth);
	}

	/// <summary>The reward (JSON) of an accepted code; null when it was refused.</summary>
	public string GetAuthCodeResult()
	{
		CampaignService.Reply reply = Result(m_auth);
		return reply == null ? null : reply.reward;
	}

	//-------------------------------------------------------------- requests
	/// <summary>Sends a request (after registering, when the device has no user id); false while the last one of its kind runs.</summary>
	bool SendRequest(ref Request request, System.Func<string, CampaignService.Reply> send)
	{
		if (request != null && !IsEnd(request)) {
			return false;
		}
		request = new Request();
		request.send = send;
		string userID = dq_main.SystemSaveData.UserID;
		if (string.IsNullOrEmpty(userID)) {
			request.registering = true;
			request.reply = CampaignService.Register();
		}
		else {
			request.reply = send(userID);
		}
		return true;
	}

	/// <summary>True once the request has its answer; a registration answer stores the id and sends the request.</summary>
	bool IsEnd(Request request)
	{
		if (request == null) {
			return true;
		}
		if (!request.reply.IsDone) {
			return false;
		}
		if (request.registering) {
			request.registering = false;
			if (request.reply.error != CampaignService.Error.None) {
				return true;
			}
			dq_main.SystemSaveData.UserID = request.reply.userId;
			if (!dq_main.SystemSaveData.Save()) {
				request.saveFailed = true;
				return true;
			}
			request.reply = request.send(request.reply.userId);
			return false;
		}
		return true;
	}

	/// <summary>The answer of an ended request, or null (the error kept) when it failed.</summary>
	CampaignService.Reply Result(Request request)
	{
		if (request == null || !IsEnd(request)) {
			return null;
		}
		if (request.saveFailed) {
			m_error = Campaign_Error.CAMPAIGN_ERROR_SAVEDATA_FAIL;
			return null;
		}
		m_error = ToError(request.reply.error);
		return m_error == Campaign_Error.CAMPAIGN_ERROR_NONE ? request.reply : null;
	}

	static Campaign_Error ToError(CampaignService.Error error)
	{
		switch (error) {
		case CampaignService.Error.None:		return Campaign_Error.CAMPAIGN_ERROR_NONE;
		case CampaignService.Error.Maintenance:	return Campaign_Error.CAMPAIGN_ERROR_SERVER_MAINTENACNCE;
		case CampaignService.Error.UnknownUser:	return Campaign_Error.CAMPAIGN_ERROR_SAVEDATA_FAIL;
		case CampaignService.Error.MemberOnly:	return Campaign_Error.CAMPAIGN_ERROR_DIST_NG_MEMBER_ONLY;
		case CampaignService.Error.Unmatch:		return Campaign_Error.CAMPAIGN_ERROR_AUTH_UNMATCH;
		case CampaignService.Error.Ended:		return Campaign_Error.CAMPAIGN_ERROR_AUTH_ENDED;
		case CampaignService.Error.Unexist:		return Campaign_Error.CAMPAIGN_ERROR_AUTH_UNEXIST;
		case CampaignService.Error.Used:		return Campaign_Error.CAMPAIGN_ERROR_AUTH_USED;
		default:								return Campaign_Error.CAMPAIGN_ERROR_NETWORK;
		}
	}
}
