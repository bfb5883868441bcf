using UnityEngine;
using System;
using Parse;
using System.Collections.Generic; 

public static class LivesController
{
    static long lifeIntervalMinutes = 20; // Default 20 minutes.
    
    static long GetLifeIntervalInSystemTicks()
    {
        return lifeIntervalMinutes * TimeSpan.TicksPerMinute;
    }
    
    // This polls the timer to see if we've rolled over
    // The time is counted from real world time, so changing online time can cause 
    // weird up or other jumps of extra time.  
    public static void UpdateLives()
    {
        // We're not at max life, so see if we can gain a life after adjusting for time gap.
        if (SaveGameData.iLives < PersistentData.iMaxLives)
        {
            long nTimeOfNextLife = GetTimeOfNextLife();
            long currentFileTime = DateTime.Now.ToFileTime();
        
            // If we aren't tracking a future time of creation and there's none pending then bail.
            if (nTimeOfNextLife == 0 || currentFileTime < nTimeOfNextLife)
            {
                return;
            }

            long lTimeDelta = currentFileTime - nTimeOfNextLife;
            if (lTimeDelta < 0)
            {
                // We've gone back in time for some reason, so just return
                // and use the old life time stamp.
                return;
            }
            else if (lTimeDelta > GetLifeIntervalInSystemTicks())
            {
                int nLivesEarned = (int)Mathf.Floor(lTimeDelta / GetLifeIntervalInSystemTicks()) + 1;
                AddMultipleLives(nLivesEarned, true);
            }
            else
            {
                AddSingleLife(true);
            }
        }
    }

    public static void LoseALife()
    {
        // Check to see if we have full lives, if so start timer.  This should only happen once.
        if (SaveGameData.iLives == PersistentData.iMaxLives)
        {
            PersistentData.m_LifeTimeStamp = DateTime.Now.ToFileTime();
        }

        SaveGameData.iLives = Mathf.Max(SaveGameData.iLives-1, 0);
        SaveSystem.SaveGame();
        
        // Register event
        Dictionary<string, string> dimensions = new Dictionary<string, string>();
        dimensions.Add("level", SaveGameData.iLastLevelPlayed.ToString());
        ParseAnalytics.TrackEventAsync("LostALife", dimensions);
    }
    
    public static void BoughtMoreHealth()
    {
        AddSingleLife(false);
    }
    
    public static void FacebookAcceptLife()
    {
        AddSingleLife(false);
    }

    static void AddSingleLife(bool bAffectsClock = false)
    {
        AddMultipleLives(1, bAffectsClock);
    }
    
    static void AddMultipleLives(int nLives, bool bAffectsClock = false)
    {
        SaveGameData.iLives = Mathf.Min(SaveGameData.iLives + nLives, PersistentData.iMaxLives);
        
        if (SaveGameData.iLives == PersistentData.iMaxLives)
        {
        }
        else if (bAffectsClock)
        {
            PersistentData.m_LifeTimeStamp += nLives * GetLifeIntervalInSystemTicks();
        }
        
        Debug.Log ("LivesController::AddMultipleLives - " + nLives);
        SaveSystem.SaveGame();
    }
    
    static long GetTimeOfNextLife()
    {
        return PersistentData.m_LifeTimeStamp + GetLifeIntervalInSystemTicks();
    }
    
    public static long GetTimeToNextLifeInSeconds()
    {
        // If we have all the lives, always return zero.
        if (SaveGameData.iLives == PersistentData.iMaxLives)
        {
            return 0;
        }
        
        long nTimeOfNextLife = GetTimeOfNextLife();
        long currentFileTime = DateTime.Now.ToFileTime();
        
        long timeDif = nTimeOfNextLife - currentFileTime;
        timeDif /= TimeSpan.TicksPerMillisecond;
        timeDif /= 1000;
        return Math.Max(timeDif, 0);
    }
}
