/*
 * Awards achievements after a won game by checking saved level progress in DataManager and
 * reporting newly earned ones through GameCenterManager. A win raised through
 * GameEvents.onGameOver starts a three-second delayed check. That check tests each achievement not
 * yet recorded against the stars and lock state of levels 1 to 20, grouped as four chapters of
 * five. An achievement is recorded, and bonus stars added, only when GameCenterManager reports it
 * back as successful, so a failed report is retried after the next win.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementManager : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// These are static events, so each subscription here is removed in OnDestroy to keep them
		// from calling into a destroyed manager.
		GameEvents.onGameOver += OnGameOver;

		GameCenterManager.onAchievementReported += OnAchievementReported;

	}

	void OnDestroy ()
	{
		GameEvents.onGameOver -= OnGameOver;
		GameCenterManager.onAchievementReported -= OnAchievementReported;
	}

	/// <summary>
	/// Checks the achievement for complete
	/// </summary>
	void CheckAchievementForComplete(){
		
			//		 Check for each Chapter Completation  
		if (!DataManager.Instance.GetAchievementsState (GameCenterManager.Achievements.GeniusOfDay)) {
			// Only reached when the achievement is not yet recorded; in this class the recorded
			// state is set only in OnAchievementReported, after a successful report.
			if (IsGeniusOfDay ()) {
				//			Report Chapter Completion
				GameCenterManager.Instance.UnlockAchievement (GameCenterManager.Achievements.GeniusOfDay);
			}
		}
		
		if (!DataManager.Instance.GetAchievementsState (GameCenterManager.Achievements.GeniusOfSnow)) {
			if (IsGeniusOfSnow ()) {
				//			Report Chapter Completion
				GameCenterManager.Instance.UnlockAchievement (GameCenterManager.Achievements.GeniusOfSnow);
			}
		}
		if (!DataManager.Instance.GetAchievementsState (GameCenterManager.Achievements.GeniusOfDesert)) {
			if (IsGeniusOfDesert ()) {
				//			Report Chapter Completion
				GameCenterManager.Instance.UnlockAchievement (GameCenterManager.Achievements.GeniusOfDesert);
			}
		}
		
		if (!DataManager.Instance.GetAchievementsState (GameCenterManager.Achievements.GeniusOfNight)) {
			if (IsGeniusOfNight ()) {
				//			Report Chapter Completion
				GameCenterManager.Instance.UnlockAchievement (GameCenterManager.Achievements.GeniusOfNight);
			}
		}
		
		// Check for each Chapter Victory   
		if (!DataManager.Instance.GetAchievementsState (GameCenterManager.Achievements.MasterOfDay)) {
			if (IsMasterOfDay ()) {
				//			Report Chapter Victory
				GameCenterManager.Instance.UnlockAchievement (GameCenterManager.Achievements.MasterOfDay);
			}
		}
		
		if (!DataManager.Instance.GetAchievementsState (GameCenterManager.Achievements.MasterOfSnow)) {
			if (IsMasterOfSnow ()) {
				//			Report Chapter Victory
				GameCenterManager.Instance.UnlockAchievement (GameCenterManager.Achievements.MasterOfSnow);
			}
		}
		
		if (!DataManager.Instance.GetAchievementsState (GameCenterManager.Achievements.MasterOfDesert)) {
			if (IsMasterOfDesert ()) {
				//			Report Chapter Victory
				GameCenterManager.Instance.UnlockAchievement (GameCenterManager.Achievements.MasterOfDesert);
			}
		}

		if (!DataManager.Instance.GetAchievementsState (GameCenterManager.Achievements.MasterOfNight)) {
			if (IsMasterOfNight ()) {
				//			Report Chapter Victory
				GameCenterManager.Instance.UnlockAchievement (GameCenterManager.Achievements.MasterOfNight);
			}
		} 
	    
		// Check for all chapters completation   
		if (!DataManager.Instance.GetAchievementsState (GameCenterManager.Achievements.GeniusOfAliensAttack)) {
			if (IsGeniusOfAliensAttack ()) {
				//			Report All Chapters Completion
				GameCenterManager.Instance.UnlockAchievement (GameCenterManager.Achievements.GeniusOfAliensAttack);
			}
		}
		
		// Check for all chapters victory   
		if (!DataManager.Instance.GetAchievementsState (GameCenterManager.Achievements.MasterOfAliensAttack)) {
			if (IsMasterOfAliensAttack ()) {
				//			Report All Chapters Victory
				GameCenterManager.Instance.UnlockAchievement (GameCenterManager.Achievements.MasterOfAliensAttack);
			} 
		}
		
	}
	
	//	Day Chapter Completion 
	bool IsGeniusOfDay(){
		
		for (int i=1; i<=5; i++) {
			// Any level with zero achieved stars fails the chapter, while one star is enough, so
			// levels 1 to 5 with stars 1, 3, 5, 2, 1 return true.
			if(DataManager.Instance.GetLevelData(i).achievedStars==0 && DataManager.Instance.GetLevelData(i).achievedStars<5){
				return false;
			}
		}
		
		return true;
	}
	
	//	Snow Chapter Completion 
	bool IsGeniusOfSnow(){
		
		// Snow covers levels 6 to 10, with the same zero-star rule as Day.
		for (int i=6; i<=10; i++) {
			if(DataManager.Instance.GetLevelData(i).achievedStars==0 && DataManager.Instance.GetLevelData(i).achievedStars<5){
				return false;
			}
		}
		
		return true;		
	}

	//	Desert Chapter Completion 
	bool IsGeniusOfDesert(){
		
		for (int i=11; i<=15; i++) {
			if(DataManager.Instance.GetLevelData(i).achievedStars==0 && DataManager.Instance.GetLevelData(i).achievedStars<5){
				return false;
			}
		}
		
		return true;		
	}
	
	//	Night Chapter Completion 
	bool IsGeniusOfNight(){
		
		for (int i=16; i<=20; i++) {
			if(DataManager.Instance.GetLevelData(i).achievedStars==0 && DataManager.Instance.GetLevelData(i).achievedStars<5){
				return false;
			}
		}
		
		return true;		
	}
	
	
	//	Day Chapter Victory 
	bool IsMasterOfDay(){
		
		for (int i=1; i<=5; i++) {
			// Victory needs every level in range unlocked and holding at least 5 stars; a single
			// locked level, or one at 4 stars, returns false at once.
			if(DataManager.Instance.GetLevelData(i).isLock || DataManager.Instance.GetLevelData(i).achievedStars<5){
				return false;
			}
		}
		
		return true;
	}
	
	//	Snow Chapter Victory 
	bool IsMasterOfSnow(){
		
		for (int i=6; i<=10; i++) {
			if(DataManager.Instance.GetLevelData(i).isLock || DataManager.Instance.GetLevelData(i).achievedStars<5){
				return false;
			}
		}
		
		return true;		
	}
	
	//	Desert Chapter Victory 
	bool IsMasterOfDesert(){
		
		for (int i=11; i<=15; i++) {
			if(DataManager.Instance.GetLevelData(i).isLock || DataManager.Instance.GetLevelData(i).achievedStars<5){
				return false;
			}
		}
		
		return true;		
	}
	//	Night Chapter Victory 
	bool IsMasterOfNight(){
		
		for (int i=16; i<=20; i++) {
			if(DataManager.Instance.GetLevelData(i).isLock || DataManager.Instance.GetLevelData(i).achievedStars<5){
				return false;
			}
		}
		
		return true;		
	}
	
	//	All Chapter Completion 
	bool IsGeniusOfAliensAttack(){
		
		// Spans all 20 levels but only asks for a nonzero star count, so it can be earned before
		// any chapter victory.
		for (int i=1; i<=20; i++) {
			if(DataManager.Instance.GetLevelData(i).achievedStars==0){
				return false;
			}
		}
		
		return true;		
	}
	
	//	All Chapter Victory 
	bool IsMasterOfAliensAttack(){
		
		// Same unlocked and 5-star rule as the chapter victories, applied to levels 1 to 20
		// together.
		for (int i=1; i<=20; i++) {
			if(DataManager.Instance.GetLevelData(i).isLock || DataManager.Instance.GetLevelData(i).achievedStars<5){
				return false;
			}
		}
		
		return true;		
	}

	/// <summary>
	/// Waits delayTime seconds, then runs the full check once.
	/// </summary>
	private IEnumerator CheckAcheivementByDelay(float delayTime){
		yield return new WaitForSeconds (delayTime);

		CheckAchievementForComplete ();
	}

	void OnGameOver(bool isWon){
		// A loss, or a disabled achievement system, skips the check entirely.
		if (isWon && Constants.IS_ACHIEVEMENT_SYSTEM_ENABLED) {
			StartCoroutine(CheckAcheivementByDelay(3));
		}
	}

	void OnAchievementReported(GameCenterManager.Achievements achievement,bool isSuccess){

		// A failed report changes nothing, leaving the achievement unrecorded for a later check.
		if (isSuccess) {
			// The recorded state guards the bonus, so a repeated success report for the same
			// achievement adds no stars.
			if(!DataManager.Instance.GetAchievementsState(achievement)){
				// The two all-chapter achievements add 10 stars and every other achievement 5, so
				// a total of 40 becomes 50 or 45.
				if(achievement.Equals(GameCenterManager.Achievements.GeniusOfAliensAttack) || achievement.Equals(GameCenterManager.Achievements.MasterOfAliensAttack)){
					DataManager.Instance.totalStars+=10;
				}
				else{
					DataManager.Instance.totalStars+=5;
				}

				// Once set, both later checks and later reports skip this achievement.
				DataManager.Instance.SetAchievementsState(achievement,true);
			}


		}

	}
}
