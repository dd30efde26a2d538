/*
 * Keeps a table of ten best-score thresholds, each tied to an achievement id, and reports progress
 * toward them. The first read of Instance creates the object and fills the table through Init.
 * SetAllPoints then walks the table with a best score and passes each id to
 * HEGameKit.ReportAchievement, either at 100 or at the percentage of its threshold reached.
 */
using UnityEngine;

public class TTLAchievement  {

	public  struct AchievementItem
	{
		public int condition;
		public string id;
		public string desc;
	}

	private static TTLAchievement m_Instance ;
	
	public   static TTLAchievement  Instance
	{
		get{
			// The table is static but is filled only here, so SetAllPoints should be reached
			// through Instance rather than through the public constructor, which leaves it empty.
			if(m_Instance == null)
			{
				m_Instance = new TTLAchievement();
				m_Instance.Init();
			}
			return m_Instance;
			
		}
	}

	//achivements
	private static AchievementItem[] m_PointAchievements;
	
	public TTLAchievement()
	{

	}
	
	private void Init()
	{
		// Only the Android ids are loaded, and InitIos uses the same thresholds with different
		// ids.
		InitAndroid();
	}


	
	private void  InitIos()
	{
		
		//ios
		m_PointAchievements = new AchievementItem[10];
		m_PointAchievements[0].id = "jellyachieve001";
		m_PointAchievements[0].condition = 5;
		
		m_PointAchievements[1].id = "jellyachieve002";
		m_PointAchievements[1].condition = 10;
		
		m_PointAchievements[2].id = "jellyachieve003";
		m_PointAchievements[2].condition = 20;
		
		m_PointAchievements[3].id = "jellyachieve004";
		m_PointAchievements[3].condition = 30;
		
		m_PointAchievements[4].id = "jellyachieve005";
		m_PointAchievements[4].condition = 40;
		
		m_PointAchievements[5].id = "jellyachieve006";
		m_PointAchievements[5].condition = 50;
		
		m_PointAchievements[6].id = "jellyachieve007";
		m_PointAchievements[6].condition = 60;
		
		m_PointAchievements[7].id = "jellyachieve008";
		m_PointAchievements[7].condition = 80;
		
		m_PointAchievements[8].id = "jellyachieve009";
		m_PointAchievements[8].condition = 100;
		
		m_PointAchievements[9].id = "jellyachieve010";
		m_PointAchievements[9].condition = 120;

		
	}
	
	private void  InitAndroid()
	{
		
		//andorid
		m_PointAchievements = new AchievementItem[10];
		m_PointAchievements[0].id = "ANDROID_ACHIEVEMENT_ID_01";
		m_PointAchievements[0].condition = 5;
		
		m_PointAchievements[1].id = "ANDROID_ACHIEVEMENT_ID_02";
		m_PointAchievements[1].condition = 10;
		
		m_PointAchievements[2].id = "ANDROID_ACHIEVEMENT_ID_03";
		m_PointAchievements[2].condition = 20;
		
		m_PointAchievements[3].id = "ANDROID_ACHIEVEMENT_ID_04";
		m_PointAchievements[3].condition = 30;
		
		m_PointAchievements[4].id = "ANDROID_ACHIEVEMENT_ID_05";
		m_PointAchievements[4].condition = 40;
		
		m_PointAchievements[5].id = "ANDROID_ACHIEVEMENT_ID_06";
		m_PointAchievements[5].condition = 50;
		
		m_PointAchievements[6].id = "ANDROID_ACHIEVEMENT_ID_07";
		m_PointAchievements[6].condition = 60;
		
		m_PointAchievements[7].id = "ANDROID_ACHIEVEMENT_ID_08";
		m_PointAchievements[7].condition = 80;
		
		m_PointAchievements[8].id = "ANDROID_ACHIEVEMENT_ID_09";
		m_PointAchievements[8].condition = 100;
		
		m_PointAchievements[9].id = "ANDROID_ACHIEVEMENT_ID_10";
		m_PointAchievements[9].condition = 120;

		
	}
	
	//------------------- all achivements-----------------------
	public void SetAllPoints(float bestScore)
	{
		foreach (var ach in m_PointAchievements) {
			// Because the test is <=, a score equal to a threshold counts as complete. For
			// example, with bestScore 25, the items at 5, 10 and 20 report 100, the item at 30
			// reports 25*100/30, about 83.3, and the item at 120 reports about 20.8.
			if(ach.condition<=bestScore)
			{
				HEGameKit.ReportAchievement(ach.id, 100, true);
                Debug.Log("Achievement point finish:"+ ach.id);
			}else{ //set percent 
				HEGameKit.ReportAchievement(ach.id, bestScore*100.0f/ach.condition, true);
			}
		}
	}
}
