using System;
using System.Collections;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Networking;

namespace ZaldaLia.ClanSystem
{
    public class ClanManager : MonoBehaviour
    {
        public delegate void ClanEvent();
        public event ClanEvent OnMemberInvalid;
        public event ClanEvent OnJoinRequestAccepted;

        public delegate void MessageUpdate(MessageInfo info);
        public event MessageUpdate OnMessageUpdateRecieved;
        public event MessageUpdate OnMessageDeleted;
        private void MessageUpdateRecieved(MessageInfo inMessageInfo)
        {
            if (OnMessageUpdateRecieved != null)
            {
                OnMessageUpdateRecieved(inMessageInfo);
            }
        }
        private void JoinRequestAccepted()
        {
            if (OnJoinRequestAccepted != null)
            {
                OnJoinRequestAccepted();
            }
        }
        private void MemberInvalid()
        {
            if (OnMemberInvalid != null)
            {
                OnMemberInvalid();
            }
        }
        private void MessageDeleted(MessageInfo inMessageInfo)
        {
            if (OnMessageDeleted != null)
            {
                OnMessageDeleted(inMessageInfo);
            }
        }

        private static ClanManager mInstance;

        private ICompression mCompression;
        private ZaldaLiaCommonData mInternalCommonDataFetcher;
        private IJsonWrapper mJsonWrapper;
        private ZaldaLiaClanSetting mSettings;

        private List<IClientRequest> mClientRequests = new List<IClientRequest>();

        private ISessionToken mSessionToken;

        private ClanStatus mClanStatus;
        private IClanDataHandler mClanDataHandler;
        private ClanSaveData mClanSavedData;
        private ClanInfoAdvanced mCurrentClanInfo;

        private List<MessageInfo> mCachedMessages;
        private ChatHashDetails mChatHashDetails = new ChatHashDetails(null, 0);

        private BadWordFilter mBadWordFilter = new BadWordFilter();

        private string mServerAddress;
        public int SearchCount
        {
            get { return mSettings.SearchCount; }
        }
        public static ClanManager Instance
        {
            get
            {
                if (mInstance == null)
                {
                    var gameObject = new GameObject("ClanManager");
                    mInstance = gameObject.AddComponent<ClanManager>();
                }
                return mInstance;
            }
        }

        public Role CurrentRole
        {
            get
            {
                var role = Role.eNone;
                var info = CurrentPlayerInfo;
                if (info != null)
                {
                    role = (Role)info.Role;
                }

                return role;
            }
        }

        public MemberInfo CurrentPlayerInfo
        {
            get
            {
                MemberInfo playerInfo = null;
                if (IsMemberOfClan)
                {
                    var info = GetMemberInfoById(PlayerID);
                    playerInfo = info;
                }

                return playerInfo;
            }
        }

        private bool IsAnyOfCachedChatMessageExpired(long inCurrentServerTimesStamp)
        {
            var hasCachedMsgExpired = false;
            if (mCachedMessages != null)
            {
                for (var i = 0; i < mCachedMessages.Count; i++)
                {
                    if (mCachedMessages[i].DeleteAfterTimeStamp != 0L && mCachedMessages[i].DeleteAfterTimeStamp <= inCurrentServerTimesStamp)
                    {
                        hasCachedMsgExpired = true;
                        break;
                    }
                }
            }
            return hasCachedMsgExpired;
        }

        private List<MessageInfo> DeleteExpiredCachedMessages(long inCurrentServerTimesStamp)
        {
            var msgList = new List<MessageInfo>();
            if (mCachedMessages != null)
            {
                for (var i = mCachedMessages.Count - 1; i >= 0; i--)
                {
                    if (mCachedMessages[i].DeleteAfterTimeStamp != 0L && mCachedMessages[i].DeleteAfterTimeStamp <= inCurrentServerTimesStamp)
                    {
                        msgList.Add(mCachedMessages[i]);
                        mCachedMessages.RemoveAt(i);
                    }
                }
            }
            return msgList;
        }

        private void ClearCurrentClanData()
        {
            mClanStatus = null;
            mCurrentClanInfo = null;
            mClanSavedData = null;
            mChatHashDetails.UpdateDetails(null, 0);
            mClanDataHandler.Save(mClanSavedData);
        }

        public MessageInfo[] CachedMessages
        {
            get
            {
                return mCachedMessages != null ? mCachedMessages.ToArray() : null;
            }
        }

        public bool IsMemberOfClan
        {
            get { return !string.IsNullOrEmpty(PlayerID); }
        }

        public string PlayerID
        {
            get
            {
                if (mClanSavedData != null)
                {
                    if (!string.IsNullOrEmpty(ClanID))
                    {
                        return mClanSavedData.PlayerId;
                    }
                    return null;
                }
                return null;
            }
        }

        private string ClanHash
        {
            get
            {
                if (mClanStatus != null)
                {
                    return mClanStatus.ClanHash;
                }
                return null;
            }
        }

        public string ClanID
        {
            get {
                if (mClanSavedData != null)
                {
                    return mClanSavedData.ClanId;
                }
                return null;
            }
        }
        public string ClanName
        {
            get
            {
                if (mCurrentClanInfo != null)
                {
                    return mCurrentClanInfo.Name;
                }
                return null;
            }
        }
        public string ClanDescription
        {
            get
            {
                if (mCurrentClanInfo != null)
                {
                    return mCurrentClanInfo.Description;
                }
                return null;
            }
        }

        public void Initialize(IClanDataHandler inHandler, ZaldaLiaCommonData inCommonData, string inServerAddress)
        {
            mServerAddress = inServerAddress;
            mClanDataHandler = inHandler;
            mClanSavedData = (mClanDataHandler.Load());
            mInternalCommonDataFetcher = inCommonData;
            GetCurrentClanDetails(null);
        }
        void Awake()
        {
            DontDestroyOnLoad(gameObject);
            mSettings = Resources.Load<ZaldaLiaClanSetting>("ZaldaLiaClanSetting");
            mInstance = gameObject.GetComponent<ClanManager>();
            mCompression = new GZip();
            mJsonWrapper = new JsonWrapper();
        }

        public MemberInfo GetMemberInfoById(string inId)
        {
            MemberInfo memberInfo = null;
            if (!string.IsNullOrEmpty(inId)
                && mCurrentClanInfo != null
                && mCurrentClanInfo.MemberList != null)
            {
                var list = mCurrentClanInfo.MemberList.ToList();
                for (var i = 0; i < list.Count; i++)
                {
                    if (list[i] != null && list[i].ID == inId)
                    {
                        memberInfo = list[i];
                        break;
                    }
                }
            }

            return memberInfo;
        }

        private string GetCurrentPlayerName()
        {
            var info = GetMemberInfoById(PlayerID);
            return info != null ? info.Name : null;
        }

        public void SaveData()
        {
            if (mClanDataHandler == null)
            {
                NNDebug.LogWarning("No Data Handler provided for Clan System");
            }
            else
            if (mClanSavedData != null)
            {
                mClanDataHandler.Save(mClanSavedData);
            }
        }
        void OnApplicationQuit()
        {
            SaveData();
        }
        void OnApplicationPause(bool isPaused)
        {
            if (isPaused)
            {
                SaveData();
            }
        }

        public int GetTotalOnlinePlayerCount()
        {
            var count = 0;
            if (IsMemberOfClan
                && mCurrentClanInfo != null)
            {
                count = mCurrentClanInfo.GetTotalOnlinePlayerCount();
            }
            return count;
        }

        public ClanInfoAdvanced CurrentClan
        {
            get { return mCurrentClanInfo; }
        }

        private void AddRequestToQueue(IClientRequest inRequest)
        {
            if (inRequest != null)
            {
                bool isRefreshReqInQueue = false;
                if (mClientRequests.Exists(x => x.Endpoint == ServerMessageType.eRefreshToken))
                {
                    inRequest.Status = RequestStatus.ePaused;
                    isRefreshReqInQueue = true;
                }
                else if (inRequest.Endpoint == ServerMessageType.eRefreshToken)
                {
                    for (int i = mClientRequests.Count - 1; i >= 0; i--)
                    {
                        mClientRequests[i].Status = RequestStatus.ePaused;
                    }
                }

                if (!isRefreshReqInQueue || inRequest.Endpoint != ServerMessageType.eRefreshToken)
                {
                    mClientRequests.Add(inRequest);
                }
            }
        }
        private IEnumerator ExecuteResponseCallback(IClientRequest inRequest)
        {
            if (inRequest != null)
            {
                inRequest.ResponseCallback();
            }
            yield return null;
        }

        public void Update()
        {
            bool anyWaitingRequest = false;
            for (int i = mClientRequests.Count - 1; i >= 0; i--)
            {
                if (!anyWaitingRequest && mClientRequests[i].Status == RequestStatus.eWaiting)
                {
                    anyWaitingRequest = true;
                    StartCoroutine(APICall(mClientRequests[i]));
                }
                if (mClientRequests[i].Status == RequestStatus.eSuccess)
                {
                    if (mClientRequests[i].Token != null)
                    {
                        mSessionToken = mClientRequests[i].Token;
                        NNDebug.Log("token refreshed");
                        for (int j = mClientRequests.Count - 1; j >= 0; j--)
                        {
                            if (j != i && mClientRequests[j].Status == RequestStatus.ePaused)
                            {
                                mClientRequests[j].Status = RequestStatus.eWaiting;
                            }
                        }
                    }
                    StartCoroutine(ExecuteResponseCallback(mClientRequests[i]));
                    mClientRequests.RemoveAt(i);
                }
                else if (mClientRequests[i].Status == RequestStatus.eFailed)
                {
                    StartCoroutine(ExecuteResponseCallback(mClientRequests[i]));
                    mClientRequests.RemoveAt(i);
                }
                else if (mClientRequests[i].Status == RequestStatus.eSuspended)
                {
                    mClientRequests.RemoveAt(i);
                }
            }
        }
        private bool IsAlreadyRequestedToJoinForClan(string inClanId)
        {
            var returnValue = false;
            if (mClanSavedData != null && !string.IsNullOrEmpty(mClanSavedData.RequestId) && mClanSavedData.RequestedClanIds != null)
            {
                var idArray = mClanSavedData.RequestedClanIds;
                foreach (var id in idArray)
                {
                    if (string.Equals(inClanId, id))
                    {
                        returnValue = true;
                        break;
                    }
                }
            }
            return returnValue;
        }

        private ZaldaLiaCommonData GetCommonData(string compressionFormat)
        {
            return mInternalCommonDataFetcher.SetCompression(compressionFormat);
        }

        private string GetCompressionFormat()
        {
            string compressionFormat = null;
            if (mSettings.IsServerResponseCompressed)
            {
                compressionFormat = "gz";
            }
            return compressionFormat;
        }

        public void SearchClans(System.Action<RequestStatus, ServerResponseClanSearch> inCallback, int inPageNo, string inName = null, string inID = null, string inCountry = null,ClanType inType = ClanType.eNone, int inSearchCount = 0, long inScore = 0)
        {
            NNDebug.Log("-----------------SearchClans------------------");
            if (inSearchCount == 0)
            {
                inSearchCount = mSettings.SearchCount;
            }
            var data = new ClientRequestClanSearch(inName, inID, inCountry, (int)inType, inSearchCount, inPageNo, inScore);
            var endpoint = ServerMessageType.eSearchClan;
            var request = new ClientRequest<ServerResponseClanSearch>(endpoint,GetCompressionFormat(), data, mJsonWrapper, inCallback);
            AddRequestToQueue(request);
        }

        public void JoinClan(System.Action<RequestStatus, ServerResponseClanDetails> inCallback,string inUserName, string inClanID,long inScore, string inMessage = null)
        {
            if (!IsMemberOfClan)
            {
                if (IsAlreadyRequestedToJoinForClan(inClanID))
                {
                    inCallback(RequestStatus.eSuccess, new ServerResponseClanDetails(null, null, null, null, ServerStatusCode.eAlreadyRequestedToJoin));
                }
                else
                {
                    NNDebug.Log("-----------------JoinClan------------------");
                    string reqId = null;
                    if (mClanSavedData != null)
                    {
                        reqId = mClanSavedData.RequestId;
                    }

                    var data = new ClientRequestJoinClan(inClanID,inMessage, reqId, inUserName, inScore);
                    var endpoint = ServerMessageType.eJoinClan;
                    var request = new ClientRequest<ServerResponseClanDetails>(endpoint, GetCompressionFormat(), data, mJsonWrapper,(inStatus, inData) =>
                    {
                        mCachedMessages = null;
                        if (inStatus == RequestStatus.eSuccess && inData != null && inData.Status == ServerStatusCode.eOk)
                        {
                            if (!string.IsNullOrEmpty(inData.RequestID))
                            {
                                var idList = new List<string>();
                                if (mClanSavedData != null)
                                {
                                    var idArray = mClanSavedData.RequestedClanIds;
                                    if (idArray != null)
                                    {
                                        idList = idArray.ToList();
                                        if (!idList.Contains(inClanID))
                                        {
                                            idList.Add(inClanID);
                                        }
                                    }
                                    else
                                    {
                                        idList.Add(inClanID);
                                    }
                                }
                                else
                                {
                                    idList.Add(inClanID);
                                }
                                mClanSavedData = new ClanSaveData(null, null, inData.RequestID, idList.ToArray());
                                SaveData();
                            }
                            else
                            {
                                UpdateCurrentClanInfo(inData.ClanInfo, inData.CurrentClanStatus, null, null);
                            }
                        }
                        if (inCallback != null)
                        {
                            inCallback(inStatus, inData);
                        }
                    });
                    AddRequestToQueue(request);
                }
            }
            else
            {
                inCallback(RequestStatus.eSuccess, new ServerResponseClanDetails(null, null, null, null, ServerStatusCode.eUnAuthorized));
            }
        }

        private void DeleteRequestDocument(string inRequestId)
        {
            if (!string.IsNullOrEmpty(inRequestId))
            {
                var data = new ClientRequestJoinClan(null, null, inRequestId, null, 0);
                var endpoint = ServerMessageType.eDeleteRequestDocument;
                var request = new ClientRequest<ServerBasicData>(endpoint, GetCompressionFormat(), data, mJsonWrapper, (inStatus, inData) =>
                {
                    if (inData != null && inData.Status == ServerStatusCode.eOk)
                    {
                        NNDebug.Log("Document Deleted ");
                    }
                });
                AddRequestToQueue(request);
            }
        }

        public void JoinAcknowledgement(System.Action<RequestStatus, ServerResponseJoinClanAcknowledgement> inCallback)
        {
            if (!IsMemberOfClan && mClanSavedData != null && !string.IsNullOrEmpty(mClanSavedData.RequestId))
            {
                NNDebug.Log("-----------------JoinClanAcknowledgement------------------");

                string reqId = null;
                if (mClanSavedData != null)
                {
                    reqId = mClanSavedData.RequestId;
                }

                var data = new ClientRequestJoinClan(null,null, reqId, null, 0);
                var endpoint = ServerMessageType.eJoinClanAcknowledgement;
                var request = new ClientRequest<ServerResponseJoinClanAcknowledgement>(endpoint, GetCompressionFormat(), data, mJsonWrapper,
                (inStatus, inData) =>
                {
                    mCachedMessages = null;
                    if (inStatus == RequestStatus.eSuccess && !IsMemberOfClan && inData != null && inData.Status == ServerStatusCode.eOk)
                    {
                        var statusList = inData.AcknowledgementStatus != null ? inData.AcknowledgementStatus.ToList() : null;
                        if (statusList == null)
                        {
                            mClanSavedData = new ClanSaveData(null, null, null, null);
                                    SaveData();
                        }
                        else
                        {
                            var acceptedList = statusList.Where(x => x.Status == ClanApprovalStatus.eApproved);
                            var accepted = acceptedList.FirstOrDefault(x => !string.IsNullOrEmpty(x.PlayerID));
                            if (accepted != null)
                            {
                                mClanSavedData = new ClanSaveData(accepted.ClanID, accepted.PlayerID, null,null);
                                SaveData();
                                        GetCurrentClanDetails(null);
                                JoinRequestAccepted();

                                DeleteRequestDocument(reqId);
                            }
                            else
                            {
                                var pendingList = statusList.Where(x => x.Status == ClanApprovalStatus.ePending);
                                var pending = pendingList.FirstOrDefault();
                                if (pending == null)
                                {
                                    mClanSavedData = new ClanSaveData(null, null, null, null);
                                    SaveData();

                                    DeleteRequestDocument(reqId);
                                }
                                else
                                {
                                    var idList = new List<string>();
                                    for (int i = 0; i < statusList.Count; i++)
                                    {
                                        if (statusList[i].Status == ClanApprovalStatus.ePending)
                                        {
                                            idList.Add(statusList[i].ClanID);
                                        }
                                    }
                                    if (mClanSavedData != null)
                                    {
                                        mClanSavedData = new ClanSaveData(mClanSavedData.ClanId, mClanSavedData.PlayerId, mClanSavedData.RequestId, idList.ToArray());
                                        SaveData();
                                    }
                                }
                                        
                            }
                        }
                    }

                            if (inCallback != null)
                            {
                                inCallback(inStatus, inData);
                            }
                        }
                    );
                        AddRequestToQueue(request);
            }
            else if (inCallback != null)
            {
                inCallback(RequestStatus.eSuccess, null);
            }
        }

        public void GetClanDetails(System.Action<RequestStatus, ServerResponseClanDetails> inCallback, string inClanID)
        {
            NNDebug.Log("-----------------GetClanDetails------------------");
            var data = new ClientRequestClanOrMemberDetails(PlayerID, inClanID, null, null);
            var endpoint = ServerMessageType.eClanDetails;
            var request = new ClientRequest<ServerResponseClanDetails>(endpoint, GetCompressionFormat(), data, mJsonWrapper, inCallback);
            AddRequestToQueue(request);
        }


        public void GetCurrentClanDetails(System.Action<RequestStatus, ClanInfoAdvanced> inCallback)
        {
            if (IsMemberOfClan)
            {
                NNDebug.Log("-----------------GetCurrentClanDetails------------------");
                var data = new ClientRequestClanOrMemberDetails(PlayerID, ClanID, null, ClanHash);
                var endpoint = ServerMessageType.eClanDetails;
                var request = new ClientRequest<ServerResponseClanDetails>(endpoint, GetCompressionFormat(), data, mJsonWrapper,
                    (inStatus, inData) =>
                    {
                        if (inStatus == RequestStatus.eSuccess)
                        {
                            if (inData != null)
                            {
                                if (inData.Status == ServerStatusCode.eOk)
                                {
                                    if (IsMemberOfClan)
                                    {
                                        UpdateCurrentClanInfo(inData.ClanInfo, inData.CurrentClanStatus, null,null, false);
                                    }
                                }
                                else if (inData.Status == ServerStatusCode.eInvalidClan)
                                {
                                    ClearCurrentClanData();
                                }
                            }
                        }
                        else if (inStatus == RequestStatus.eFailed)
                        {
                            mClanStatus = new ClanStatus(null, mClanStatus != null ? mClanStatus.PlayerID : null);
                            mChatHashDetails.UpdateDetails(null, 0);
                            mCurrentClanInfo = null;
                        }

                        if (inCallback != null)
                        {
                            inCallback(inStatus, mCurrentClanInfo);
                        }
                    });
                AddRequestToQueue(request);
            }
            else if(inCallback != null)
            {
                inCallback(RequestStatus.eSuccess, null);
            }
        }

        private void UpdateCurrentClanInfo(ClanInfoAdvanced inClanDetail, ClanStatus inClanStatus, string inRequestId,
            string inReqClanId,bool isSaveRequired = true)
        {
            mCurrentClanInfo = inClanDetail;
            mClanStatus = inClanStatus;

            if (mCurrentClanInfo != null)
            {
                if (mClanSavedData == null)
                {
                    var reqList = new List<string>();
                    reqList.Add(inReqClanId);
                    mClanSavedData = new ClanSaveData(mCurrentClanInfo.Id, mClanStatus.PlayerID, inRequestId,reqList.ToArray());
                    if (isSaveRequired)
                    {
                        SaveData();
                    }
                }
                else
                {
                    var reqList = new List<string>();
                    if (mClanSavedData.RequestedClanIds != null)
                    {
                        reqList = mClanSavedData.RequestedClanIds.ToList();
                    }
                    if (!reqList.Contains(inReqClanId))
                    {
                        reqList.Add(inReqClanId);
                    }
                    mClanSavedData.ChangeDetails(mCurrentClanInfo.Id, mClanStatus.PlayerID, inRequestId,reqList.ToArray());
                    if (isSaveRequired)
                    {
                        SaveData();
                    }
                }

                if (mCurrentClanInfo != null && !mCurrentClanInfo.IsPlayerIdExistInClan(mClanSavedData.PlayerId))
                {
                    MemberInvalid();
                    NNDebug.Log("Member id doesn't exist, member was kicked out of clan");
                    ClearCurrentClanData();
                    isSaveRequired = true;
                }
            }

                    if (mClanSavedData == null)
                    {
                        var reqList = new List<string>();
                        reqList.Add(inReqClanId);
                        mClanSavedData = new ClanSaveData(null, null, inRequestId, reqList.ToArray());
                        if (isSaveRequired)
                        {
                            SaveData();
                        }
                    }
                    else
                    {
                        var reqList = new List<string>();
                        if (mClanSavedData.RequestedClanIds != null)
                        {
                            reqList = mClanSavedData.RequestedClanIds.ToList();
                        }
                        if (!reqList.Contains(inReqClanId))
                        {
                            reqList.Add(inReqClanId);
                        }
                        mClanSavedData.ChangeDetails(mCurrentClanInfo != null ? mCurrentClanInfo.Id : null, mClanStatus != null ? mClanStatus.PlayerID : null, inRequestId,reqList.ToArray());
                        if (isSaveRequired)
                        {
                            SaveData();
                        }
                    }
        }

        public void GetClanMemberDetails(System.Action<RequestStatus, ServerResponseMemberDetails> inCallback,
            string inClanID, List<string> inMemberIDs, string inPlayerID = null)
        {
            NNDebug.Log("-----------------GetClanMemberDetails------------------");
            var data = new ClientRequestClanOrMemberDetails(inPlayerID, inClanID, inMemberIDs, null);
            var endpoint = ServerMessageType.eMemberDetails;
            var request = new ClientRequest<ServerResponseMemberDetails>(endpoint, GetCompressionFormat(), data, mJsonWrapper, inCallback);
            AddRequestToQueue(request);
        }

        public void UpdatePlayerDetails(System.Action<RequestStatus, ServerBasicData> inCallback,
             long inScore = 0, int inLevel = 0, string inUsername = null)
        {
            if (IsMemberOfClan)
            {
                if (inScore != 0 || inLevel != 0 || !string.IsNullOrEmpty(inUsername))
                {
                    NNDebug.Log("-----------------UpdatePlayerDetails------------------");
                    var data = new ClientRequestUpdateClanMemberDetails(ClanID, PlayerID, inScore, inLevel, inUsername);
                    var endpoint = ServerMessageType.eUpdatePlayerDetails;
                    var request = new ClientRequest<ServerBasicData>(endpoint, GetCompressionFormat(), data, mJsonWrapper, inCallback);
                    AddRequestToQueue(request);
                }
                else if (inCallback != null)
                {
                    inCallback(RequestStatus.eFailed,null);
                }
            }
            else if (inCallback != null)
            {
                inCallback(RequestStatus.eFailed, null);
            }
        }

        public void CreateClan(System.Action<RequestStatus, ServerResponseClanDetails> inCallback,string inUserName, string inClanName,
            ClanType inClanType, int inClanIcon, string inDescription, string inCountry, int inCapacity, int inReqLevelToJoin, long inUserScore)
        {
            if (inClanType == ClanType.eNone)
            {
                inClanType = ClanType.eOpen;
            }

            NNDebug.Log("-----------------CreateClan------------------");
            string reqId = null;
            if (mClanSavedData != null)
            {
                reqId = mClanSavedData.RequestId;
            }

            var data = new ClientRequestCreateOrEditClan(null, null,reqId, inUserName, inClanName, (int)inClanType,
                inClanIcon, inDescription, inCountry,  inCapacity, inReqLevelToJoin, inUserScore);
            var endpoint = ServerMessageType.eCreateOrEditClan;
            var request = new ClientRequest<ServerResponseClanDetails>(endpoint, GetCompressionFormat(), data, mJsonWrapper,
                (inStatus, inData) =>
                {
                    if (inStatus == RequestStatus.eSuccess)
                    {
                        mCachedMessages = null;
                        if (inData != null && inData.Status == ServerStatusCode.eOk)
                        {
                            UpdateCurrentClanInfo(inData.ClanInfo, inData.CurrentClanStatus, null, null);
                        }
                    }

                    if (inCallback != null)
                    {
                        inCallback(inStatus, inData);
                    }
                });
            AddRequestToQueue(request);
        }

        public void EditClan(System.Action<RequestStatus, ServerResponseClanDetails> inCallback, string inClanName,
            ClanType inClanType, int inClanIcon, string inDescription, string inCountry, int inCapacity, int inReqLevel)
        {
            if (IsMemberOfClan)
            {
                if (inClanType == ClanType.eNone)
                {
                    inClanType = ClanType.eOpen;
                }

                NNDebug.Log("-----------------EditClan------------------");
                string reqId = null;
                if (mClanSavedData != null)
                {
                    reqId = mClanSavedData.RequestId;
                }

                var data = new ClientRequestCreateOrEditClan(ClanID, PlayerID, reqId,null, inClanName, (int) inClanType, inClanIcon,
                    inDescription, inCountry, inCapacity, inReqLevel, 0);
                var endpoint = ServerMessageType.eCreateOrEditClan;
                var request = new ClientRequest<ServerResponseClanDetails>(endpoint, GetCompressionFormat(), data, mJsonWrapper,
                    (inStatus, inData) =>
                    {
                        if (inStatus == RequestStatus.eSuccess)
                        {
                            if (inData != null && inData.Status == ServerStatusCode.eOk)
                            {
                                UpdateCurrentClanInfo(inData.ClanInfo, inData.CurrentClanStatus, null, null);
                            }
                        }

                        if (inCallback != null)
                        {
                            inCallback(inStatus, inData);
                        }
                    });
                AddRequestToQueue(request);
            }
            else if (inCallback != null)
            {
                inCallback(RequestStatus.eFailed,null);
            }
        }

        private void RefreshToken(System.Action<RequestStatus, RefreshTokenServerInfo> inCallback)
        {
            var endpoint = ServerMessageType.eRefreshToken;
            var data = new ClientRequestClanOrMemberDetails(PlayerID, ClanID, null, null);
            var request = new ClientRequest<RefreshTokenServerInfo>(endpoint, GetCompressionFormat(), data, mJsonWrapper, inCallback);
            AddRequestToQueue(request);
        }

        public void ChangeMemberStatus(System.Action<RequestStatus, ServerResponseClanDetails> inCallback, string inMemberID, int inRole)
        {
            if (IsMemberOfClan)
            {
                NNDebug.Log("-----------------ChangeMemberStatus------------------");
                var endpoint = ServerMessageType.eMemberStatusOrClanExit;
                var data = new ClientRequestMemberRoleOrClanExit(ClanID, PlayerID, inMemberID, inRole);
                var request = new ClientRequest<ServerResponseClanDetails>(endpoint, GetCompressionFormat(), data, mJsonWrapper, inCallback);
                AddRequestToQueue(request);
            }
            else if (inCallback != null)
            {
                inCallback(RequestStatus.eFailed, null);
            }
        }

        public void KickPlayer(System.Action<RequestStatus, ServerResponseClanDetails> inCallback, string inMemberID)
        {
            if (IsMemberOfClan)
            {
                NNDebug.Log("-----------------KickPlayer------------------");
                if (inMemberID != PlayerID)
                {
                    var endpoint = ServerMessageType.eMemberStatusOrClanExit;
                    var data = new ClientRequestMemberRoleOrClanExit(ClanID, PlayerID, inMemberID, -1);
                    var request = new ClientRequest<ServerResponseClanDetails>(endpoint, GetCompressionFormat(), data, mJsonWrapper, inCallback);
                    AddRequestToQueue(request);
                }
                else
                {
                    NNDebug.LogError("Cant kick yourself out of the clan , use LeaveClan instead ");
                }
            }
            else if (inCallback != null)
            {
                inCallback(RequestStatus.eFailed, null);
            }
        }

        public void LeaveClan(System.Action<RequestStatus, ServerBasicData> inCallback)
        {
            NNDebug.Log("-----------------LeaveClan------------------");
            var endpoint = ServerMessageType.eMemberStatusOrClanExit;
            var details = new ClientRequestMemberRoleOrClanExit(ClanID, PlayerID, PlayerID, 0);
            var request = new ClientRequest<ServerBasicData>(endpoint, GetCompressionFormat(), details, mJsonWrapper, (status,data) =>
            {
                mCachedMessages = null;
                if (status == RequestStatus.eSuccess && data.Status == ServerStatusCode.eOk)
                {
                    ClearCurrentClanData();
                }

                if (inCallback != null)
                {
                    inCallback(status, data);
                }
            });
            AddRequestToQueue(request);
        }

        public void GetMessages(System.Action<RequestStatus, ServerResponseGetMessages> inCallback, int inSearchCount, int inPageNo, ChatMessageType inMessageType = ChatMessageType.eNone)
        {
            if (IsMemberOfClan)
            {
                NNDebug.Log("-----------------GetMessages------------------");
                var endpoint = ServerMessageType.eGetMessages;

                string hash = null;
                if (inPageNo == 1 && inMessageType == ChatMessageType.eNone && inSearchCount <= mChatHashDetails.SearchCount)
                {
                    hash = mChatHashDetails.ChatHash;
                }
                
                var data = new ClientRequestClanMessages(PlayerID, ClanID,hash, (int)inMessageType,inSearchCount,inPageNo);
                var request = new ClientRequest<ServerResponseGetMessages>(endpoint, GetCompressionFormat(), data, mJsonWrapper, (s, resp) =>
                {
                    if (resp != null && resp.Status == ServerStatusCode.eOk)
                    {
                        if (mCachedMessages == null)
                        {
                            mCachedMessages = new List<MessageInfo>();
                        }
                        var newMsgList = resp.Messages.ToList();

                        for (int i = 0; i < newMsgList.Count; i++)
                        {
                            var hasAlreadyCached = false;
                            for (int j = 0; j < mCachedMessages.Count; j++)
                            {
                                if (newMsgList[i].MessageID == mCachedMessages[j].MessageID)
                                {
                                    hasAlreadyCached = true;
                                    if (!MessageInfo.EqualsTo(newMsgList[i], mCachedMessages[j]))
                                    {
                                        mCachedMessages[j] = newMsgList[i];
                                        MessageUpdateRecieved(mCachedMessages[j]);
                                    }
                                    break;
                                }
                            }
                            if (inPageNo == 1 && inMessageType == ChatMessageType.eNone && inSearchCount >= mChatHashDetails.SearchCount && !hasAlreadyCached)
                            {
                                mCachedMessages.Add(newMsgList[i]);
                            }

                        }

                        if (inPageNo == 1 && inMessageType == ChatMessageType.eNone && inSearchCount >= mChatHashDetails.SearchCount && mCachedMessages != null && newMsgList != null)
                        {
                            var list = new List<MessageInfo>();
                            for (int j = 0; j < mCachedMessages.Count; j++)
                            {
                                var deleted = true;
                                for (int i = 0; i < newMsgList.Count; i++)
                                {
                                    if (mCachedMessages[j].MessageID == newMsgList[i].MessageID)
                                    {
                                        deleted = false;
                                        break;
                                    }
                                }
                                if (deleted)
                                {
                                    list.Add(mCachedMessages[j]);
                                    MessageDeleted(mCachedMessages[j]);
                                }
                            }
                            for (int i = 0; i < list.Count; i++)
                            {
                                mCachedMessages.Remove(list[i]);
                            }
                        }

                        if (mCachedMessages != null)
                        {
                            var deleteList = DeleteExpiredCachedMessages(resp.CurrentServerTime);
                            for (int i = 0; i < deleteList.Count; i++)
                            {
                                MessageDeleted(deleteList[i]);
                            }
                        }

                        if (inPageNo == 1 && inMessageType == ChatMessageType.eNone && inSearchCount >= mChatHashDetails.SearchCount)
                        {
                            mChatHashDetails.UpdateDetails(resp.ChatHash, inSearchCount);
                        }

                        var msgList = new List<MessageInfo>();
                        for (int i = 0; i < resp.Messages.Count; i++)
                        {
                            if (resp.Messages[i].DeleteAfterTimeStamp == 0 || resp.Messages[i].DeleteAfterTimeStamp > resp.CurrentServerTime)
                            {
                                msgList.Add(resp.Messages[i]);
                            }
                        }
                        var respMessage = new ServerResponseGetMessages(null, msgList, ServerStatusCode.eOk);
                        if (inCallback != null)
                        {
                            inCallback(s, respMessage);
                        }
                    }
                    else if (resp != null && resp.Status == ServerStatusCode.eHashUnchanged)
                    {
                        if (mCachedMessages != null)
                        {
                            var deleteList = DeleteExpiredCachedMessages(resp.CurrentServerTime);
                            for (int i = 0; i < deleteList.Count; i++)
                            {
                                MessageDeleted(deleteList[i]);
                            }
                        }
                        var msgList = new List<MessageInfo>();
                        if (mCachedMessages != null)
                        {
                            mCachedMessages.Sort((a, b) =>
                            {
                                if (Convert.ToInt64(a.TimeStamp) == Convert.ToInt64(b.TimeStamp))
                                {
                                    return 0;
                                }
                                return Convert.ToInt64(a.TimeStamp) < Convert.ToInt64(b.TimeStamp) ? 1 : -1;
                            });
                            for (int i = 0; i < inSearchCount; i++)
                            {
                                if (mCachedMessages.Count > i)
                                {
                                    if (inMessageType == ChatMessageType.eNone || mCachedMessages[i].MessageType == inMessageType)
                                    {
                                        msgList.Add(mCachedMessages[i]);
                                    }
                                }
                            }
                        }
                        msgList.Reverse();
                        var respMessage = new ServerResponseGetMessages(null, msgList, ServerStatusCode.eOk);
                        if (inCallback != null)
                        {
                            inCallback(s, respMessage);
                        }
                    }
                    else if (inCallback != null)
                    {
                        inCallback(s, resp);
                    }
                }
                );
                AddRequestToQueue(request);
            }
            else if (inCallback != null)
            {
                inCallback(RequestStatus.eSuccess, new ServerResponseGetMessages(null, null, ServerStatusCode.eUnAuthorized));
            }
        }
        public void SendRequestMessage(System.Action<RequestStatus, ServerBasicData> inCallback,int inResourceType,
            int inLimit, int inExpiryDuration = 0)
        {
            if (IsMemberOfClan)
            {
                NNDebug.Log("-----------------SendRequestMessage------------------");
                if (inExpiryDuration <= 0)
                {
                    inExpiryDuration = mSettings.ExpiryDuration;
                }

                var endpoint = ServerMessageType.eSendMessage;
                var data = new ClientRequestSendMessage(ClanID, PlayerID, 4, inResourceType.ToString(), inLimit, inExpiryDuration);
                var request = new ClientRequest<ServerBasicData>(endpoint, GetCompressionFormat(), data, mJsonWrapper, inCallback);
                AddRequestToQueue(request);
            }
            else if (inCallback != null)
            {
                inCallback(RequestStatus.eFailed, null);
            }
        }
        public void SendEmote(System.Action<RequestStatus, ServerBasicData> inCallback, int inEmoteIndex, int inExpiryDuration = 0)
        {
            if (IsMemberOfClan)
            {
                NNDebug.Log("-----------------SendEmote------------------");
                if (inExpiryDuration <= 0)
                {
                    inExpiryDuration = mSettings.ExpiryDuration;
                }

                var enpoit = ServerMessageType.eSendMessage;
                var data = new ClientRequestSendMessage(ClanID, PlayerID, 9, null, inEmoteIndex, inExpiryDuration);
                var request = new ClientRequest<ServerBasicData>(enpoit, GetCompressionFormat(), data, mJsonWrapper, inCallback);
                AddRequestToQueue(request);
            }
            else if (inCallback != null)
            {
                inCallback(RequestStatus.eFailed, null);
            }
        }
        public void SendTextMessage(System.Action<RequestStatus, ServerBasicData> inCallback, string inMessage, int inExpiryDuration = 0)
        {
            if (IsMemberOfClan)
            {
                NNDebug.Log("-----------------SendTextMessage------------------");
                if (inExpiryDuration <= 0)
                {
                    inExpiryDuration = mSettings.ExpiryDuration;
                }

                var filteredMessage = mBadWordFilter.GetFilteredString(inMessage);
                var endpoint = ServerMessageType.eSendMessage;
                var data = new ClientRequestSendMessage(ClanID, PlayerID, 10, filteredMessage, 0, inExpiryDuration);
                var request = new ClientRequest<ServerBasicData>(endpoint, GetCompressionFormat(), data, mJsonWrapper, inCallback);
                AddRequestToQueue(request);
            }
            else if (inCallback != null)
            {
                inCallback(RequestStatus.eFailed, null);
            }
        }
        public void ClaimReceivedResource(System.Action<RequestStatus, ServerBasicData> inCallback, string inTargetMessageID)
        {
            if (IsMemberOfClan)
            {
                NNDebug.Log("-----------------ClaimReceivedResource------------------");
                var endpoint = ServerMessageType.eModifyOrDeleteMessage;
                var data = new ClientRequestModifyMessage(ClanID, PlayerID, inTargetMessageID, 1, GetCurrentPlayerName());
                var request = new ClientRequest<ServerBasicData>(endpoint, GetCompressionFormat(), data, mJsonWrapper, inCallback);
                AddRequestToQueue(request);
            }
            else if (inCallback != null)
            {
                inCallback(RequestStatus.eFailed, null);
            }
        }
        public void SendHelp(System.Action<RequestStatus, ServerBasicData> inCallback, string inTargetMessageID)
        {
            if (IsMemberOfClan)
            {
                NNDebug.Log("-----------------SendHelp------------------");
                var endpoint = ServerMessageType.eModifyOrDeleteMessage;
                var data = new ClientRequestModifyMessage(ClanID, PlayerID, inTargetMessageID, 2, GetCurrentPlayerName());
                var request = new ClientRequest<ServerBasicData>(endpoint, GetCompressionFormat(), data, mJsonWrapper, inCallback);
                AddRequestToQueue(request);
            }
            else if (inCallback != null)
            {
                inCallback(RequestStatus.eFailed, null);
            }
        }
        public void AcceptJoinRequest(System.Action<RequestStatus, ServerBasicData> inCallback, string inTargetMessageID)
        {
            if (IsMemberOfClan)
            {
                NNDebug.Log("-----------------AcceptJoinRequest------------------");
                var endpount = ServerMessageType.eModifyOrDeleteMessage;
                var data = new ClientRequestModifyMessage(ClanID, PlayerID, inTargetMessageID, 3, GetCurrentPlayerName());
                var request = new ClientRequest<ServerBasicData>(endpount, GetCompressionFormat(), data, mJsonWrapper, inCallback);
                AddRequestToQueue(request);
            }
            else if (inCallback != null)
            {
                inCallback(RequestStatus.eFailed,null);
            }
        }
        public void RejectJoinRequest(System.Action<RequestStatus, ServerBasicData> inCallback, string inTargetMessageID)
        {
            if (IsMemberOfClan)
            {
                NNDebug.Log("-----------------RejectJoinRequest------------------");
                var endpoint = ServerMessageType.eModifyOrDeleteMessage;
                var data = new ClientRequestModifyMessage(ClanID, PlayerID, inTargetMessageID, 4, GetCurrentPlayerName());
                var request = new ClientRequest<ServerBasicData>(endpoint, GetCompressionFormat(), data, mJsonWrapper, inCallback);
                AddRequestToQueue(request);
            }
            else if (inCallback != null)
            {
                inCallback(RequestStatus.eFailed, null);
            }
        }
        public void ReportMessage(System.Action<RequestStatus, ServerBasicData> inCallback, string inTargetMessageID)
        {
            if (IsMemberOfClan)
            {
                NNDebug.Log("-----------------ReportMessage------------------");
                var endpoint = ServerMessageType.eModifyOrDeleteMessage;
                var data = new ClientRequestModifyMessage(ClanID, PlayerID, inTargetMessageID, 5, GetCurrentPlayerName());
                var request = new ClientRequest<ServerBasicData>(endpoint, GetCompressionFormat(), data, mJsonWrapper, inCallback);
                AddRequestToQueue(request);
            }
            else if (inCallback != null)
            {
                inCallback(RequestStatus.eFailed, null);
            }
        }

        public void LikeMessage(System.Action<RequestStatus, ServerBasicData> inCallback, string inTargetMessageID)
        {
            if (IsMemberOfClan)
            {
                NNDebug.Log("-----------------LikeMessage------------------");
                var endpoint = ServerMessageType.eModifyOrDeleteMessage;
                var data = new ClientRequestModifyMessage(ClanID, PlayerID, inTargetMessageID, 6, GetCurrentPlayerName());
                var request = new ClientRequest<ServerBasicData>(endpoint, GetCompressionFormat(), data, mJsonWrapper, inCallback);
                AddRequestToQueue(request);
            }
            else if (inCallback != null)
            {
                inCallback(RequestStatus.eFailed, null);
            }
        }

        public void GetTournamentDetails(string inTournamanentId,System.Action<RequestStatus, ServerResponseTournamentDetails> inCallback)
        {
            NNDebug.Log("-----------------GetClanTournamentDetails------------------");
            var endpoint = ServerMessageType.eGetTournament;
            var details = new ClientRequestTournamentDetails(ClanID, PlayerID, inTournamanentId, null, 0, false, null);
            var request = new ClientRequest<ServerResponseTournamentDetails>(endpoint, GetCompressionFormat(), details, mJsonWrapper, inCallback);
            AddRequestToQueue(request);
        }

        public void UpdateClanTournamentScore(string inUniqueId, TournamentType inTournType,System.Action<RequestStatus, ServerBasicData> inCallback,
            long inScore, string inTournamentID, string inPlayerName = null)
        {
            if (IsMemberOfClan || inTournType == TournamentType.eIndividual)
            {
                NNDebug.Log("-----------------UpdateClanTournamentScore------------------");
                string playerId = PlayerID;
                if (inTournType == TournamentType.eIndividual)
                {
                    playerId = inUniqueId;
                }

                var endpoint = ServerMessageType.eUpdateTournamentDetails;
                var details = new ClientRequestTournamentDetails(ClanID, playerId, inTournamentID, null, inScore, false, inPlayerName);
                var request = new ClientRequest<ServerBasicData>(endpoint, GetCompressionFormat(), details, mJsonWrapper, inCallback);
                AddRequestToQueue(request);
            }
            else if (inCallback != null)
            {
                inCallback(RequestStatus.eFailed, null);
            }
        }

        public void ClaimTournamentReward(string inUniqueId, TournamentType inTournType, System.Action<RequestStatus, ServerBasicData> inCallback, string inTournamentID)
        {
            if (IsMemberOfClan || inTournType == TournamentType.eIndividual)
            {
                string playerId = PlayerID;
                if (inTournType == TournamentType.eIndividual)
                {
                    playerId = inUniqueId;
                }
                NNDebug.Log("-----------------ClaimTournamentReward------------------");
                var endpoint = ServerMessageType.eUpdateTournamentDetails;
                var details = new ClientRequestTournamentDetails(ClanID, playerId, inTournamentID, null, 0, true, null);
                var request = new ClientRequest<ServerBasicData>(endpoint, GetCompressionFormat(), details, mJsonWrapper, inCallback);
                AddRequestToQueue(request);
            }
            else if (inCallback != null)
            {
                inCallback(RequestStatus.eFailed, null);
            }
        }

        public void GetClanGeneralLeaderboard(System.Action<RequestStatus, ServerResponseLeaderboard> inCallback, int inPageNo, int inSearchCount = 0, string inCountry = null)
        {
            NNDebug.Log("-----------------GetClanLeaderboard------------------");
            if (inSearchCount == 0)
            {
                inSearchCount = mSettings.SearchCount;
            }

            var endpoint = ServerMessageType.eGetGeneralLeaderboard;
            var details = new ClientRequestLeaderboard(inCountry, inPageNo, inSearchCount, PlayerID, LeaderBoardType.eNone);
            var request = new ClientRequest<ServerResponseLeaderboard>(endpoint, GetCompressionFormat(), details, mJsonWrapper, inCallback);
            AddRequestToQueue(request);
        }
        public void GetPlayerGeneralLeaderboard(System.Action<RequestStatus, ServerResponseLeaderboard> inCallback, int inPageNo, int inSearchCount = 0, string inCountry = null)
        {
            NNDebug.Log("-----------------GetPlayerboard------------------");
            if (inSearchCount == 0)
            {
                inSearchCount = mSettings.SearchCount;
            }

            var endpoint = ServerMessageType.eGetGeneralLeaderboard;
            var details = new ClientRequestLeaderboard(inCountry, inPageNo, inSearchCount, PlayerID, LeaderBoardType.eNone);
            var request = new ClientRequest<ServerResponseLeaderboard>(endpoint, GetCompressionFormat(), details, mJsonWrapper, inCallback);
            AddRequestToQueue(request);
        }
        public void GetTournamentLeaderboard(string inClanId,string inTournamentId,TournamentType inTournamentType, LeaderBoardType inLeaderBoardType, System.Action<RequestStatus, ServerResponseLeaderboard> inCallback)
        {
            if (IsMemberOfClan || inTournamentType == TournamentType.eIndividual)
            {
                NNDebug.Log("-----------------GetTournamentLeaderboard------------------");
                var endpoint = ServerMessageType.eGetTournamentLeaderBoard;
                var details = new ClientRequestLeaderboard(inClanId, PlayerID, inTournamentId, inLeaderBoardType);
                var request = new ClientRequest<ServerResponseLeaderboard>(endpoint, GetCompressionFormat(), details, mJsonWrapper, inCallback);
                AddRequestToQueue(request);
            }
            else if (inCallback != null)
            {
                inCallback(RequestStatus.eFailed, null);
            }
        }

        public void CreateTournament(string inUniqueId, string inPlayerName,int inTemplateId, TournamentType inTrnmType,long inClanScore, long inTarget, long inDurationInMinutes, long inStartTime,
            long[] inRewards, int inMinClanLevel, int inMaxClanLevel,int inParticipantCount, System.Action<RequestStatus, ServerResponseCreateTournment> inCallback)
        {
            NNDebug.Log("-----------------Create Tournament------------------");
            if ((IsMemberOfClan || inTrnmType == TournamentType.eIndividual) && inTemplateId > 0)
            {
                var endpoint = ServerMessageType.eCreateTournament;
                var data = new ClientRequestCreateTournament(ClanID, PlayerID, inUniqueId, inPlayerName, inTemplateId, inTrnmType, inTarget,inDurationInMinutes, inStartTime,inRewards,inMinClanLevel,inMaxClanLevel, inParticipantCount, inClanScore);
                var request = new ClientRequest<ServerResponseCreateTournment>(endpoint, GetCompressionFormat(), data, mJsonWrapper, inCallback);
                AddRequestToQueue(request);
            }
            else if (inCallback != null)
            {
                inCallback(RequestStatus.eFailed, null);
            }
        }

        public void GetTournamentIDs(System.Action<RequestStatus, ServerResponseTournamentIds> inCallback)
        {
            NNDebug.Log("-----------------Tournament Ids------------------");
            if (IsMemberOfClan)
            {
                var endpoint = ServerMessageType.eGetTournamentIDs;
                var details = new ClientRequestClanOrMemberDetails(PlayerID, ClanID, null, null);
                var request = new ClientRequest<ServerResponseTournamentIds>(endpoint, GetCompressionFormat(), details, mJsonWrapper, inCallback);
                AddRequestToQueue(request);
            }
            else if (inCallback != null)
            {
                inCallback(RequestStatus.eFailed, null);
            }
        }

        private IEnumerator APICall(IClientRequest inRequest)
        {
            inRequest.Status = RequestStatus.eProcessing;
            WWWForm form = new WWWForm();
            form.AddField("message_type", Convert.ToInt32(inRequest.Endpoint));
            var compressionFormat = inRequest.CompressionFormat;
            form.AddField("data", mJsonWrapper.Serialize(new RequestFormater(inRequest.RequestData, GetCommonData(compressionFormat))));

            var url = !string.IsNullOrEmpty(mServerAddress) ? mServerAddress : mSettings.ServerBaseAdress;
            using (UnityWebRequest www = UnityWebRequest.Post(url, form))
            {
                www.method = UnityWebRequest.kHttpVerbPOST;
                NNDebug.Log(form.data, url + "?");
                if (mSessionToken != null)
                {
                    var req = mSessionToken.Token;
                    www.SetRequestHeader("Authorization", "Bearer " + req);
                }
                else
                {
                    www.SetRequestHeader("Authorization", "Bearer " + "invalid");
                }
                www.timeout = mSettings.TimeOut;
                yield return www.SendWebRequest();

                if (inRequest.Status == RequestStatus.eProcessing)
                {
                    if (!string.IsNullOrEmpty(www.error))
                    {
                        NNDebug.Log(www.error);
                        inRequest.Status = RequestStatus.eFailed;
                    }
                    else
                    {
                        var data = www.downloadHandler.text;
                        NNDebug.Log("Raw data recieved "+data);

                        if (!string.IsNullOrEmpty(inRequest.CompressionFormat))
                        {
                            data = System.Text.Encoding.UTF8.GetString((mCompression.Decompress(www.downloadHandler.data)));
                            NNDebug.Log("data " + data);
                        }

                        if (!string.IsNullOrEmpty(data))
                        {
                            inRequest.Deserialize(data);
                            if (inRequest.StatusCode == ServerStatusCode.eInvalidToken || inRequest.StatusCode == ServerStatusCode.eSessionExpired)
                            {
                                if (inRequest.Endpoint == ServerMessageType.eRefreshToken)
                                {
                                    inRequest.Status = RequestStatus.eFailed;
                                    foreach (var pending in mClientRequests)
                                    {
                                        if (pending.Status == RequestStatus.ePaused)
                                        {
                                            pending.Status = RequestStatus.eFailed;
                                        }
                                    }
                                }
                                else
                                {
                                    NNDebug.Log("Refreshing token");
                                    RefreshToken(null);
                                }
                            }
                            else
                            {
                                inRequest.Status = RequestStatus.eSuccess;
                            }
                        }
                        else
                        {
                            inRequest.Status = RequestStatus.eSuccess;
                        }
                    }
                }
            }
        }

        #region Helper classes
        private interface IClientRequest
        {
            ServerMessageType Endpoint { get; }

            RequestStatus Status { get; set; }

            ClientRequestData RequestData { get; }

            ServerStatusCode StatusCode { get; }

            string CompressionFormat { get; }

            void Deserialize(string s);

            string Serialize();

            ISessionToken Token { get; }

            void ResponseCallback();
        }

        private class RequestFormater
        {
            [JsonProperty("common")] private ZaldaLiaCommonData mCommonData;

            [JsonProperty("message_data")] private ClientRequestData mRequestData;

            public RequestFormater(ClientRequestData inRequestData, ZaldaLiaCommonData inCommonData)
            {
                mCommonData = inCommonData;
                mRequestData = inRequestData;
            }
        }

        private class ClientRequest<T> : IClientRequest where T : ServerBasicData
        {
            private RequestStatus mStatus;

            private ClientRequestData mClientRequestData;

            private IJsonWrapper mJsonWrapper;

            private Action<RequestStatus, T> mResponseCallback;

            private ServerMessageType mEndpoint;

            private ServerResponse<T> mServerResponse;

            private string mCompressionFormat;

            public ClientRequest(ServerMessageType inEndpoint,string inCompressionFormat, ClientRequestData inCustomData, IJsonWrapper inJsonWrapper,
                Action<RequestStatus, T> inCallback)
            {
                mEndpoint = inEndpoint;
                mClientRequestData = inCustomData;
                mStatus = RequestStatus.eWaiting;
                mJsonWrapper = inJsonWrapper;
                mResponseCallback = inCallback;
                mCompressionFormat = inCompressionFormat;
            }

            public string CompressionFormat
            {
                get { return mCompressionFormat; }
            }
            public ServerMessageType Endpoint
            {
                get { return mEndpoint; }
            }

            public ISessionToken Token
            {
                get
                {
                    if (mServerResponse == null)
                    {
                        return null;
                    }

                    return mServerResponse.Data as ISessionToken;
                }
            }

            public ClientRequestData RequestData
            {
                get { return mClientRequestData; }
            }

            public RequestStatus Status
            {
                get { return mStatus; }
                set { mStatus = value; }
            }

            public ServerStatusCode StatusCode
            {
                get
                {
                    if (mServerResponse != null && mServerResponse.Data != null)
                    {
                        var data = mServerResponse.Data;
                        return data.Status;
                    }

                    return ServerStatusCode.eError;
                }
            }


            public string Serialize()
            {
                return mJsonWrapper.Serialize(mClientRequestData);
            }

            public void Deserialize(string s)
            {
                mServerResponse = mJsonWrapper.Deserialize<ServerResponse<T>>(s);
            }

            public void ResponseCallback()
            {
                if (mResponseCallback != null)
                {
                    mResponseCallback(mStatus, mServerResponse != null ? mServerResponse.Data : null);
                }
            }
        }

        private class ChatHashDetails
        {
            private string mChatHash;
            private int mSearchCount;

            public ChatHashDetails(string inChatHash, int inSearchCount)
            {
                mChatHash = inChatHash;
                mSearchCount = inSearchCount;
            }

            public int SearchCount
            {
                get { return mSearchCount; }
            }

            public string ChatHash
            {
                get { return mChatHash; }
            }

            public void UpdateDetails(string inChatHash, int inSearchCount)
            {
                mChatHash = inChatHash;
                mSearchCount = inSearchCount;
            }
        }

        public class NNDebug
        {
            public static void Log(string inMessage)
            {
#if CLANSYSTEM_DEBUG
                Debug.LogError(inMessage);
#endif
            }
            public static void LogError(string inMessage)
            {
#if CLANSYSTEM_DEBUG
                Debug.LogError(inMessage);
#endif
            }
            public static void LogWarning(string inMessage)
            {
#if CLANSYSTEM_DEBUG
                Debug.LogError(inMessage);
#endif
            }

            public static void Log(byte[] inByteMessage, string inMessage = "")
            {
#if CLANSYSTEM_DEBUG
                Debug.LogError(inMessage + " " + System.Text.Encoding.ASCII.GetString(inByteMessage));
#endif
            }
        }
        #endregion
    }
}
