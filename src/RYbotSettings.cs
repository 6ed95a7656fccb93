/*
 * FAIL_ATTEMPTS returns the stored value when m_overrideAttempt is set. Otherwise it returns the
 * saved failed-attempt count for the current level. Setting it only stores the override value.
 */
using UnityEngine;
using Almevia;

public class RYbotSettings : MonoBehaviour
{
    [HideInInspector]
    private int m_failAttempt;

    public int FAIL_ATTEMPTS
    {
        set
        {
            m_failAttempt = value;
        }

        get
        {
            int failAttempts = 0;
            if (m_overrideAttempt)
            {
                failAttempts = m_failAttempt;
            }
            else
            {
                failAttempts = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            }
            return failAttempts;
        }
    }
    [HideInInspector]
    public bool m_overrideAttempt;
}
