using UnityEngine;
using Almevia;

using System.Collections.Generic;









using UnityEngine.SceneManagement;

using System.Security.Cryptography;

using System.Xml.Schema;

using System.Security;

using System.Security.Cryptography.X509Certificates;

using System.Net.Security;


using Stores;



#if !UNITY_EDITOR && UNITY_IOS

using System.Runtime.CompilerServices;

#endif



/// <summary>

/// Local notification data generic.

/// </summary>

public class LocalNotificationDataGeneric

{

	public string m_title; //Generic titles for journal tasks

	public string m_desc; //Generic Description for journal tasks
	
	public string m_rewardTitle; //Generic Reward titles for journal tasks
	
	public string m_rewardDesc; //Generic Reward Description for journal tasks

	public double m_scheduleDelay; //Scheduled delay for the notification to appear

	public int m_notifId; //Notification ID to assist in local notification in User Config Manager

    public JournalTaskType m_taskType;

	public Dictionary<AppleWatchRewardType, int> m_rewardsDectn; //rewards dictionary for generating reads

	public LocalNotificationDataGeneric(string title, string desc, double scheduleDelay, Dictionary<AppleWatchRewardType, int> rewardsDctn, JournalTaskType taskType, string rewardTitle, string rewardDesc, int notifId)
	{
		m_title = title;

		m_desc = desc;

		m_scheduleDelay = scheduleDelay;

		m_rewardsDectn = rewardsDctn;		

        m_taskType = taskType;

		m_rewardTitle = rewardTitle;

		m_rewardDesc = rewardDesc;

		m_notifId = notifId;

	}



}
