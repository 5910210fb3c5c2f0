/*
 * Stores settings and up to five player profiles in PlayerPrefs. Settings use global keys named
 * after the Keys members, while profile data uses keys prefixed with the profile number and "#",
 * such as "2#PlayerName". Reading ActiveProfile, or a setting whose key is absent, first writes
 * defaults: profile 0 named from Localization.PlayerName, or the Settings defaults. Per-level open
 * flags, stars and scores are each packed into one string per profile, so every read parses the
 * string and every write rebuilds it whole. Most members act on the active profile, so set
 * ActiveProfile before touching another player's data.
 */
using UnityEngine;
using System.Text;

public static class Profile
{
    public static class Settings
    {
        /// <summary>
        /// Writes every setting at once, so reading any one missing setting seeds all of them and
        /// overwrites any that were already stored.
        /// </summary>
        private static void Deffault()
        {
            FullScreen=true;
            ResolutionWidth=1024;
            ResolutionHeight=768;
            VolumeMusic=1f;
            VolumeSound=1f;
            MusicMute=false;
            SoundMute=false;
        }
        
        #region FullScreen
        //is FullScreen 
        public static bool FullScreen
        {
            get 
            {
                // Stored inverted: 0 means fullscreen and 1 means windowed, so the getter and
                // setter must keep the same mapping.
                string key=Keys.FullScreen.ToString();
                if(!PlayerPrefs.HasKey(key))
                {
                    Deffault();
                }
                int i=PlayerPrefs.GetInt(key);
                if(i==0)
                {
                    return true;
                }
                return false;
            }
            set 
            {
                string key=Keys.FullScreen.ToString();
                if(value)
                {
                    PlayerPrefs.SetInt(key, 0);
                }
                else
                {
                    PlayerPrefs.SetInt(key, 1);
                }
            }
        }
        #endregion
        #region ResolutionWidth
        //is ResolutionWidth
        public static int ResolutionWidth
        {
            get 
            {
                string key=Keys.ResolutionWidth.ToString();
                if(!PlayerPrefs.HasKey(key))
                {
                    Deffault();
                }
                // A missing key reads back 1024 once Deffault has run.
                return PlayerPrefs.GetInt(key);
            }
            set 
            {
                PlayerPrefs.SetInt(Keys.ResolutionWidth.ToString(), value);
            }
        }
        #endregion //is ResolutionWidth
        #region ResolutionHeight
        //is ResolutionHeight
        public static int ResolutionHeight
        {
            get 
            {
                string key=Keys.ResolutionHeight.ToString();
                if(!PlayerPrefs.HasKey(key))
                {
                    Deffault();
                }
                // A missing key reads back 768 once Deffault has run.
                return PlayerPrefs.GetInt(key);
            }
            set 
            {
                PlayerPrefs.SetInt(Keys.ResolutionHeight.ToString(), value);
            }
        }
        #endregion //is ResolutionHeight
        #region VolumeMusic
        //is VolumeMusic
        public static float VolumeMusic
        {
            get 
            {
                string key=Keys.VolumeMusic.ToString();
                if(!PlayerPrefs.HasKey(key))
                {
                    Deffault();
                }
                // A missing key reads back 1 once Deffault has run; the same holds for
                // VolumeSound.
                return PlayerPrefs.GetFloat(key);
            }
            set 
            {
                PlayerPrefs.SetFloat(Keys.VolumeMusic.ToString(), value);
            }
        }
        #endregion //is VolumeMusic
        #region VolumeSound
        //is VolumeSound
        public static float VolumeSound
        {
            get 
            {
                string key=Keys.VolumeSound.ToString();
                if(!PlayerPrefs.HasKey(key))
                {
                    Deffault();
                }
                return PlayerPrefs.GetFloat(key);
            }
            set 
            {
                PlayerPrefs.SetFloat(Keys.VolumeSound.ToString(), value);
            }
        }
        #endregion //is VolumeSound
        //is MusicMute
        public static bool MusicMute
        {
            get 
            {
                string key=Keys.MusicMute.ToString();
                if(!PlayerPrefs.HasKey(key))
                {
                    Deffault();
                }
                // Same inverted encoding as FullScreen: 0 means muted, and the default of false is
                // stored as 1.
                int i=PlayerPrefs.GetInt(key);
                if(i==0)
                {
                    return true;
                }
                return false;
            }
            set 
            {
                string key=Keys.MusicMute.ToString();
                if(value)
                {
                    PlayerPrefs.SetInt(key, 0);
                }
                else
                {
                    PlayerPrefs.SetInt(key, 1);
                }
            }
        }
        //is SoundMute
        public static bool SoundMute
        {
            get 
            {
                string key=Keys.SoundMute.ToString();
                if(!PlayerPrefs.HasKey(key))
                {
                    Deffault();
                }
                // Same inverted encoding: 0 means muted and 1 means not muted.
                int i=PlayerPrefs.GetInt(key);
                if(i==0)
                {
                    return true;
                }
                return false;
            }
            set 
            {
                string key=Keys.SoundMute.ToString();
                if(value)
                {
                    PlayerPrefs.SetInt(key, 0);
                }
                else
                {
                    PlayerPrefs.SetInt(key, 1);
                }
            }
        }
    }
    //You can set only 5 Player
    //You can set only 250 Level on any Player
    private const int MAX_PROFILE=5;
    /// <summary>
    /// Level strings are created with this many slots, so open and star indices run from 0 to 249.
    /// </summary>
    private const int MAX_LEVELS=250;
    /// <summary>
    /// An active profile with exactly this name turns CheatcodeIs on.
    /// </summary>
    public const string CHEATCODE="cheatcode";
    //set deffaut profile settings
    private static void Deffault()
    {
        // Creates profile 0 and makes it active; this runs whenever the ActiveProfile key is
        // absent.
        CreatePlayer(Localization.PlayerName, 0);
    }
    //creat ket name
    private static string GetKeyName(Keys key, int nomber)
    {
        // Example: PlayerName for profile 3 gives "3#PlayerName".
        return nomber.ToString()+"#"+key.ToString();
    }
    //is active profile. Set and Get
    public static int ActiveProfile
    {
        get 
        {
            string key=Keys.ActiveProfile.ToString();
            if(!PlayerPrefs.HasKey(key))
            {
                // With no stored active profile, Deffault creates profile 0 and sets this key, so
                // the GetInt below reads 0.
                Deffault();
            }
            return PlayerPrefs.GetInt(key);
        }
        set {   
            string key=Keys.ActiveProfile.ToString();
            // Values outside 0 to 4 are ignored silently, and the previous active profile stays.
            if(value>=0 && value<MAX_PROFILE)
            {
                PlayerPrefs.SetInt(key, value);
            }
        }        
    }
    #region NAMES
    //Get all Name players
    public static string[] GetNames()
    {
        // Makes sure at least profile 0 exists before listing.
        if(!PlayerPrefs.HasKey(Keys.ActiveProfile.ToString()))
        {
            Deffault();
        }
        // Always five entries, one per slot; an empty string marks an unused slot, so each index
        // equals its profile number.
        string[] names=new string[MAX_PROFILE];
        for(int i=0; i<names.Length; i++)
        {
            if(!PlayerPrefs.HasKey(GetKeyName(Keys.PlayerName, i)))
            {
                names[i]=string.Empty;
            }
            else
            {
                names[i]=PlayerPrefs.GetString(GetKeyName(Keys.PlayerName, i));
            }
        }
        
        
        return names;
    }
    
    //Get Player name 
    public static string GetName(int nomberProfile)
    {
        // A missing profile yields an empty string, which is PlayerPrefs' default.
        return PlayerPrefs.GetString(GetKeyName(Keys.PlayerName, nomberProfile));
    }
    
    //Name players correct or incorrect
    public static bool NameCorrect(string name)
    {
        // Only the empty string is rejected; names made of whitespace pass.
        if(name!=string.Empty)
        {
            return true;
        }
        return false;
    }

    //Set and Get Name actibe player
    public static string Name
    {
        get 
        {
            // Reading ActiveProfile here may create the default profile first.
            return PlayerPrefs.GetString(GetKeyName(Keys.PlayerName, ActiveProfile));
        }
        set 
        {
            PlayerPrefs.SetString(GetKeyName(Keys.PlayerName, ActiveProfile), value);
        }
    }
    //Rename other Player
    public static void NameRename(int nomberProfile, string newName)
    {
        // Renames existing profiles only; a new slot needs CreatePlayer.
        if(PlayerIs(nomberProfile))
        {
            PlayerPrefs.SetString(GetKeyName(Keys.PlayerName, nomberProfile), newName);
        }
    }
    //Player correct or incorrect
    public static bool PlayerIs(int nomber)
    {
        // A profile exists exactly when its name key exists, which is why Delete removes that key
        // to drop the profile.
        return PlayerPrefs.HasKey(GetKeyName(Keys.PlayerName, nomber));
    }
    #endregion End_NAMES
    //Add Player
    public static void CreatePlayer(string name, int nomberProfile)
    {
        // Active is set first because the Name setter writes under the active profile; an
        // out-of-range number leaves the previous profile active, and its name gets overwritten.
        ActiveProfile=nomberProfile;
        Name=name;
    }
    #region LevelOpen
    //GET All Levels status
    public static bool[] GetLevelOpen()
    {
        // Same key form as GetKeyName, built inline.
        string key=ActiveProfile.ToString()+"#"+Keys.LevelOpen.ToString();
        if(!PlayerPrefs.HasKey(key))
        {
            // First access seeds 250 characters with only the first level open.
            PlayerPrefs.SetString(key, DeffaultLevelOpen(MAX_LEVELS));
        }
        string levelOpen=PlayerPrefs.GetString(key);
        // One entry per character; any character other than '1' counts as closed.
        bool[] array=new bool[levelOpen.Length];
        for(int i=0; i<array.Length; i++)
        {
            if(levelOpen[i].ToString()=="1")
            {
                array[i]=true;
            }
            else
            {
                array[i]=false;
            }
        }
        return array;
    }
    //Set open level status
    public static void SetLevelOpen(int level, bool flag=true)
    {
        // Levels above MapLevel.End_level are ignored; level is a zero-based index into the
        // string.
        if(level<=MapLevel.End_level)
        {
            string key=ActiveProfile.ToString()+"#"+Keys.LevelOpen.ToString();
            if(!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetString(key, DeffaultLevelOpen(MAX_LEVELS));
            }
            string levelOpen=PlayerPrefs.GetString(key);
            string newLOString=string.Empty;//Нельзя прямо выставлять символы "1" или "0", сишарп блажь, точно вызывает System.array. В случае выпадения в NFND - вероятно эта часть кода.
            // Copies the string character by character and replaces only the character at level; a
            // level past the string's end changes nothing.
            for(int i=0; i<levelOpen.Length; i++)
            {
                if(level!=i)
                {
                    newLOString+=levelOpen[i];
                }
                else
                {
                    if(flag)
                        newLOString+="1";
                    else
                        newLOString+="0";
                }
            }
            PlayerPrefs.SetString(key, newLOString);
        }
    }
    //Если не определено - низкий разрешающий уровень откростит единственный - первый
    private static string DeffaultLevelOpen(int amountLevel)
    {
        // Example for 4 levels: "1000".
        string str="1";
        for(int i=1; i<amountLevel; i++)
        {
            str+="0";
        }
        return str;
    }
    #endregion
    #region Stars/
    //Get All Level stars status
    public static int[] GetStars()
    {
        string key=ActiveProfile.ToString()+"#"+Keys.Stars.ToString();
        if(!PlayerPrefs.HasKey(key))
        {
            // First access seeds 250 zeros, one star count per level.
            PlayerPrefs.SetString(key, DeffaultStars(MAX_LEVELS));
        }
        string starString=PlayerPrefs.GetString(key);
        int[] array=new int[starString.Length];
        for(int i=0; i<array.Length; i++)
        {
            // Subtracting 48, the character code of '0', turns each digit into its number, so '3'
            // becomes 3.
            array[i]=starString[i]-48;
        }
        return array;
    }
    //by level number
    public static int GetStarInLevel(int nomberLevel)
    {
        // Parses the whole star string on every call; nomberLevel must lie from 0 to 249.
        return GetStars()[nomberLevel];
    }
    
    public static void SetStar(int level, int amountStar)
    {
        // Rebuilds the string with amountStar's decimal text at index level; GetStars reads one
        // character per level, so only values 0 to 9 keep the positions aligned.
        string key=ActiveProfile.ToString()+"#"+Keys.Stars.ToString();
        if(!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetString(key, DeffaultStars(MAX_LEVELS));
        }
        string starString=PlayerPrefs.GetString(key);
        string newStarsString=string.Empty;
        for(int i=0; i<starString.Length; i++)
        {
            if(level!=i)
            {
                newStarsString+=starString[i];
            }
            else
            {
                newStarsString+=amountStar;
            }
        }
        PlayerPrefs.SetString(key, newStarsString);
    }
    private static string DeffaultStars(int amountLevel)
    {
        string str=string.Empty;
        for(int i=0; i<amountLevel; i++)
        {
            str+="0";
        }
        return str;
    }
    #endregion
    #region Scores
    //get scores by LEVEL_NOMBER, need only LevelScores.instance
    public static int GetScoresLevel(int nomberLevel)
    {
        string key=ActiveProfile.ToString()+"#"+Keys.Scores.ToString();
        if(!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetString(key, DeffaultScoresLine(MAX_LEVELS));
        }
        // The score line has the form "s0s0s...s", with each level's number between separators and
        // levels counted from 1.
        string score_line=PlayerPrefs.GetString(key);
        string score=string.Empty;
        int level=0;
        // Each "s" raises the level counter, and once the counter equals nomberLevel the
        // characters after that separator are collected up to the next one. Example: in
        // "s120s45s", asking for level 2 reaches level 2 at index 4 and reads "45".
        for(int i=0; i<score_line.Length; i++)
        {
            if(score_line.Substring(i, 1)=="s")
            {
                level++;
            }
            if(level==nomberLevel)
            {
                for(int j=1; score_line.Substring(i+j, 1)!="s"; j++)
                {
                    score+=score_line.Substring(i+j, 1);
                }
                break;
            }
        }
        return System.Convert.ToInt32(score);
    }
    //set scores by LEVEL_NOMBER, need only LevelScores.instance
    public static void SetScoresInLevel(int level, int scores)
    {
        string key=ActiveProfile.ToString()+"#"+Keys.Scores.ToString();
        if(!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetString(key, DeffaultScoresLine(MAX_LEVELS));
        }
        // Rebuilds all 250 entries from scratch, reading every other level back through
        // GetScoresLevel, which reparses the stored line on each call.
        string score_line="s";
        for(int i=1; i<=MAX_LEVELS; i++)
        {
            if(i!=level)
            {
                score_line+=GetScoresLevel(i).ToString();
            }
            else
            {
                // The new score goes in position level, counted from 1 as in GetScoresLevel.
                score_line+=scores;
            }
            score_line+="s";
        }
        PlayerPrefs.SetString(key, score_line);
    }
    private static string DeffaultScoresLine(int amountLevel)
    {
        // Example for 2 levels: "s0s0s".
        string str="s";
        for(int i=0; i<amountLevel; i++)
        {
            str+="0s";
        }
        return str;
    }
    #endregion
    #region Amount Stars for level (not player)
    public static int GetAmountStars(int level)
    {
        // Per-level key such as "1#AmountStars#7"; a missing key reads 0 and is not created.
        string key=ActiveProfile.ToString()+"#"+Keys.AmountStars.ToString()+"#"+level;
        if(!PlayerPrefs.HasKey(key))
        {
           return 0;
        }
        return PlayerPrefs.GetInt(key);   
    }
    
    public static void SetAmountStars(int level, int stars)
    {
        // Writing needs no seeding, because the getter already treats a missing key as 0.
        string key=ActiveProfile.ToString()+"#"+Keys.AmountStars.ToString()+"#"+level;
        //Нет автосоздания в get
        PlayerPrefs.SetInt(key, stars);
    }
    #endregion
    //Какое количество на акривйном игроке звёздочек получено
    public static int StarsAmountPlayer
    {
        get 
        {
            // A missing key reads 0 without storing anything; ScoresAmountPlayer behaves the same
            // way.
            string key=ActiveProfile.ToString()+"#"+Keys.StarsAmountPlayer.ToString();
            if(!PlayerPrefs.HasKey(key))
            {
                return 0;
            }
            return PlayerPrefs.GetInt(key);
            
        }
        set 
        {
            string key=ActiveProfile.ToString()+"#"+Keys.StarsAmountPlayer.ToString();
            PlayerPrefs.SetInt(key, value);
        }
    }
    //Сопоставление актиного статуса со StarsAmountPlayer
    public static int ScoresAmountPlayer
    {
        get 
        {
            string key=ActiveProfile.ToString()+"#"+Keys.ScoresAmountPlayer.ToString();
            if(!PlayerPrefs.HasKey(key))
            {
                return 0;
            }
            return PlayerPrefs.GetInt(key);
            
        }
        set 
        {
            string key=ActiveProfile.ToString()+"#"+Keys.ScoresAmountPlayer.ToString();
            PlayerPrefs.SetInt(key, value);   
        }
    }
    //Использовать исключительно в паралели с GetNames;
    public static int[] ScoresAmountPlayers()
    {
        if(!PlayerPrefs.HasKey(Keys.ActiveProfile.ToString()))
        {
            Deffault();
        }
        // Indices match GetNames, so slot i's score pairs with names[i], and missing slots read 0.
        int[] scores=new int[MAX_PROFILE];
        for(int i=0; i<scores.Length; i++)
        {
            if(!PlayerPrefs.HasKey(GetKeyName(Keys.ScoresAmountPlayer, i)))
            {
                scores[i]=0;
            }
            else
            {
                scores[i]=PlayerPrefs.GetInt(GetKeyName(Keys.ScoresAmountPlayer, i));
            }
        }
        return scores;
    }
    //Для удаления игрока из PlayerPrefs - его нет в прифул приорети. Делаем вначале сет надо удаляем.
    public static void Delete(int nomberProfile)
    {
        // Does nothing for a profile that has no name key.
        if(PlayerIs(nomberProfile))
        {
            PlayerPrefs.DeleteKey(GetKeyName(Keys.PlayerName, nomberProfile));
            // Keys are built from nomberProfile rather than ActiveProfile, so any slot can be
            // cleared.
            string key=nomberProfile+"#"+Keys.StarsAmountPlayer.ToString();
            if(PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.DeleteKey(key);
            }
            key=nomberProfile+"#"+Keys.LevelOpen.ToString();
            if(PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.DeleteKey(key);
            }
            key=nomberProfile+"#"+Keys.Stars.ToString();
            if(PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.DeleteKey(key);
            }
            key=nomberProfile+"#"+Keys.Scores.ToString();
            if(PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.DeleteKey(key);
            }
            key=nomberProfile+"#"+Keys.ScoresAmountPlayer.ToString();
            if(PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.DeleteKey(key);
            }
            key=nomberProfile+"#"+Keys.AmountStars.ToString();
            if(PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.DeleteKey(key);
            }
            // Clears the per-level AmountStars keys for levels 0 through 250 inclusive.
            for(int i=0; i<=MAX_LEVELS; i++)
            {
                key=nomberProfile+"#"+Keys.AmountStars.ToString()+"#"+i;
                if(PlayerPrefs.HasKey(key))
                {
                    PlayerPrefs.DeleteKey(key);
                }
            }
            //ActiveDefault
            if(ActiveProfile==nomberProfile)
            {
                // If the deleted profile was active, the first slot that still has a name becomes
                // active; if no slot has one, ActiveProfile keeps pointing at the deleted slot.
                string[] names=GetNames();
                for(int i=0; i<MAX_PROFILE; i++)
                {
                    if(names[i]!=string.Empty)
                    {
                        ActiveProfile=i;
                        break;
                    }
                }
            }
        }
    }
    //Cheats
    public static bool CheatcodeIs
    {
        get {
            // True only when the active profile's name equals CHEATCODE exactly.
            if(Name==CHEATCODE)
            {
                return true;
            }
            return false;
        }
    }
    
    /// <summary>
    /// Member names become the stored key text through ToString, so renaming a member loses data
    /// stored under the old name, while reordering the members has no effect on stored keys.
    /// </summary>
    private enum Keys
    {
        //Settings
        FullScreen,
        ResolutionWidth,
        ResolutionHeight,
        VolumeMusic,
        VolumeSound,
        //Profile
        ActiveProfile,
        PlayerName,
        LevelOpen,
        Stars,
        Scores,
        StarsAmountPlayer,
        ScoresAmountPlayer,
        AmountStars,
        SoundMute,
        MusicMute
    }
}
