/*
 * A Unity ScriptableObject asset holding clan settings set in the Inspector: game id, server base
 * address, network timeout, message expiry, whether server responses arrive compressed and the
 * default search count. Each value is exposed by a read-only getter.
 */
using UnityEngine;

namespace ZaldaLia.ClanSystem
{
    /// <summary>
    /// Holder for all the configuration options required for proper functioning of clan features.
    /// </summary>
    public class ZaldaLiaClanSetting : ScriptableObject
    {
        [SerializeField] private string m_GameId;
        [SerializeField] private string m_ServerBaseAddress;
        /// <summary>
        /// Range only bounds the Inspector control; these getters return the stored value without
        /// clamping it.
        /// </summary>
        [Header("TimeOut Duration for each Network Call in Seconds")]
        [Range(2,600)]
        [SerializeField] private int m_TimeOut;
        /// <summary>
        /// The upper bound 60*24*30 is 43200 minutes, which is 30 days.
        /// </summary>
        [Header("Default Expiry Duration for each Message in Minutes")]
        [Range(5, 60*24*30)]
        [SerializeField] private int m_ExpiryDuration;
        [Header("Compression of Incoming Server Response")]
        [SerializeField] private bool m_RecieveCompressedServerResponse;
        [Header("Default number of Clan Items returned in search result")]
        [Range(10, 50)]
        [SerializeField] private int m_SearchCount;


        public int ExpiryDuration
        {
            get { return m_ExpiryDuration; }
        }

        public int TimeOut
        {
            get { return m_TimeOut; }
        }

        public string ServerBaseAdress
        {
            get { return m_ServerBaseAddress; }
        }

        public bool IsServerResponseCompressed
        {
            get { return m_RecieveCompressedServerResponse; }
        }

        public string GameId
        {
            get { return m_GameId; }
        }

        public int SearchCount
        {
            get { return m_SearchCount; }
        }
    }
}
