/*
 * Scores a finished level and animates the result. Start calls StaticUpdate to turn sheep, coin,
 * enemy and remaining-time ratios into percentages, a score and a 1-3 star rating. It then saves
 * any new record, higher rating and next-level unlock to Profile. Each frame CalculateSccore sends
 * one icon at a time through the EffectMove setter, and DoEffectMove slides it into place, shakes
 * the panel and calls AddSccore to add that icon's points to the shown score, while Update counts
 * the total line up.
 */
using UnityEngine;

public class PanelLevelCompleted : PanelInGame
{
    /// <summary>
    /// Each percentage point is worth 3, so a full category gives 300.
    /// </summary>
    const int SCCORE_SHEEP = 3;
    const int SCCORE_WOLF = 3;
    const int SCCORE_COIN = 3;
    const int SCCORE_TIME = 3;
    
    public My3DGuiNumber lineNomber;
    public My3DGuiLineNumbers lineSccoreLine;
    public My3DGuiLineNumbers lineHighSccore;
    public My3DGuiLineNumbers lineRank;
    public Transform[] LevelRating = new Transform[3];
    public Transform statRank;
    public Transform[] icoUnits;
    int getSccoreSheep;
    int getSccoreWolf;
    int getSccoreCoin;
    int getSccoreTime;
    int fxSccores;
    int oldLevelSccores;
    int newSccores;
    int oldAllSccores;

    Transform effectMove;
    float effectMoveOldZ;
    int icoUnitID;
    float icoUnitPause;
    int ratingHowMuchRating;
    bool shaking;
    bool effectMoveRating;
    bool newSccoreRecord;
    float shakingTo;
    float shakingZ;
    float ScoreAddSlow;
    float pauseEffectCalculate = 0.5f;

    protected override void Start()
    {
        base.Start();
        lineNomber.SetNumber(ControllerScenes.GetTextNomberLevel(SceneSelectLevel.Level + 1));
        listButtoms[0].Click_Buttom += ClickButtomSelectLevel;
        listButtoms[1].Click_Buttom += ClickButtomRestartLevel;
        listButtoms[2].Click_Buttom += ButtomNextLevel;
        ControllerGamePause.Pause = true;
        PanelBlackBack.SetAlpha = 0.25f;
        Sound.Play(ControllerAudio.thisLink.clipWin);
        shakingZ = _transform.localPosition.z;
        StaticUpdate();
        int id = SceneSelectLevel.Level;
        oldAllSccores = Profile.ScoresAmountPlayer;
        oldLevelSccores = Profile.GetScoresLevel(id + 1);
        // Only a better score is saved, and the player total grows by the gain: a record of 500
        // and a new score of 801 add 301.
        if (oldLevelSccores < newSccores)
        {
            Profile.SetScoresInLevel(id + 1, newSccores);
            Profile.ScoresAmountPlayer += newSccores - oldLevelSccores;
            newSccoreRecord = true;
        }
        // A higher rating is saved and animated later; otherwise the earned rating is shown at
        // once from LevelRating[3 - star], so 3 stars shows element 0.
        int star = Profile.GetStarInLevel(id);
        if (star < ratingHowMuchRating)
        {
            effectMoveRating = true;
            Profile.SetStar(id, ratingHowMuchRating);
        }
        else
            LevelRating[3 - star].renderer.enabled = true;
        Profile.SetLevelOpen(id + 1);
        lineRank.SetNumber("123456789");
        lineSccoreLine.SetNumber(fxSccores);
        ScoreAddSlow = oldAllSccores;
    }
    void StaticUpdate()
    {
        ratingHowMuchRating = 1;
        // Percentages are rounded to 0-100, and a zero total leaves that one at 0; for example 7
        // of 9 sheep gives 77.78, so 78, worth 234 points.
        if (GlobalBase.instance.SheepsCount != 0)
            getSccoreSheep = Mathf.RoundToInt(((float)GlobalBase.instance.SheepCountFinish / GlobalBase.instance.SheepsCount) * 100);
        if (GlobalBase.instance.CoinsAmount != 0)
            getSccoreCoin = Mathf.RoundToInt(((float)GlobalBase.instance.CoinsAmountTake / GlobalBase.instance.CoinsAmount) * 100);
        if (GlobalBase.instance.EnemyCount != 0)
            getSccoreWolf = Mathf.RoundToInt(((float)GlobalBase.instance.EnemyCountRemove / GlobalBase.instance.EnemyCount) * 100);
        // Remaining time is measured against 90 s without a cap: 1:00 left gives 67, and 2:00 left
        // gives 133.
        float time = 60 * SceneLevels.thisLink.timeMinutesToEnd + SceneLevels.thisLink.timeSecondsToEnd;
        float max = 90;
        getSccoreTime = Mathf.RoundToInt((time / max) *100);
        newSccores += getSccoreSheep * SCCORE_SHEEP;
        newSccores += getSccoreCoin * SCCORE_COIN;
        newSccores += getSccoreWolf * SCCORE_WOLF;
        newSccores += getSccoreTime * SCCORE_TIME;
        // Stars ignore time: with enemies a sum of at least 250 gives 2 and a perfect 300 gives 3;
        // without enemies the limits are 150 and 200.
        if (GlobalBase.instance.EnemyCount != 0)
        {
            int all = getSccoreSheep + getSccoreCoin + getSccoreWolf;
            if (all >= 250)
                ratingHowMuchRating = 2;
            if (all == 300)
                ratingHowMuchRating = 3;
        }
        else
        {
            int all = getSccoreSheep + getSccoreCoin;
            if (all >= 150)
                ratingHowMuchRating = 2;
            if (all == 200)
                ratingHowMuchRating = 3;
        }
    }
    protected override void Update()
    {
        base.Update();
        DoShaking();
        DoEffectMove();
        CalculateSccore();
        // After a record the total eases toward the old total plus the revealed gain over the old
        // record; for example 1000, 500 and 801 aim at 1301, the total Start saved.
        if (newSccoreRecord && fxSccores - oldLevelSccores > 0)
            ScoreAddSlow = Mathf.Lerp(ScoreAddSlow, oldAllSccores + (fxSccores - oldLevelSccores), ControllerGamePause.deltaTime * 4f);
        lineHighSccore.SetNumber(Mathf.RoundToInt(ScoreAddSlow));
    }
    void CalculateSccore()
    {
        if (pauseEffectCalculate <= 0)
        {
            if (PanelCloseBack.GetPlaying) { }
            else
            {
                icoUnitPause += ControllerGamePause.deltaTime;
                // Every 0.7 s with no icon moving, the icon just finished is hidden and the coin
                // and enemy icons (1 and 2) are skipped at 0%. Then the next icon starts or, once
                // past them all, the new rating star starts once.
                if (icoUnitPause > 0.7f && effectMove ==null)
                {
                    if (icoUnitID > 0 && icoUnitID -1 < icoUnits.Length)
                        icoUnits[icoUnitID - 1].renderer.enabled = false;
                    if (icoUnitID == 1 && getSccoreCoin == 0)
                        icoUnitID++;
                    if (icoUnitID == 2 && getSccoreWolf == 0)
                        icoUnitID++;

                    if (icoUnitID < icoUnits.Length)
                        EffectMove = icoUnits[icoUnitID];
                    else if (effectMoveRating)
                    {
                        effectMoveRating = false;
                        EffectMove = LevelRating[3 -ratingHowMuchRating];
                    }
                    // Raised before the slide ends, so AddSccore sees the icon index plus one: 1
                    // sheep, 2 coin, 3 enemy, 4 time.
                    icoUnitID ++;
                    icoUnitPause = 0;
                }
            }
        }
        else
            pauseEffectCalculate -= ControllerGamePause.deltaTime;
    }
    void AddSccore()
    {
        if(icoUnitID == 1)
            fxSccores += getSccoreSheep * SCCORE_SHEEP;
        if (icoUnitID == 2)
            fxSccores += getSccoreCoin * SCCORE_COIN;
        if (icoUnitID == 3)
            fxSccores += getSccoreWolf * SCCORE_WOLF;
        if (icoUnitID == 4)
            fxSccores += getSccoreTime * SCCORE_TIME;
        lineSccoreLine.SetNumber(fxSccores);
    }
    void DoShaking()
    {
        if (shaking)
        {
            // The z offset falls from 0.5 at 5 per second, giving a 0.1 s shake that ends at the
            // stored z.
            shakingTo -= 5 * ControllerGamePause.deltaTime;
            if (shakingTo < 0)
            {
                shakingTo = 0;
                shaking = false;
            }
            _transform.localPosition = new Vector3(_transform.localPosition.x, _transform.localPosition.y, shakingZ + shakingTo);
        }
    }
    /// <summary>
    /// Any assignment starts a shake; the value is ignored.
    /// </summary>
    bool Shaking
    {
        set
        {
            shakingTo = 0.5f;
            shaking = true;
        }
    }
    void DoEffectMove()
    {
        // Unity's bool conversion also rejects a destroyed object.
        if (effectMove != null && effectMove)
        {
            // From 5 units back at 30 per second the slide takes about 0.17 s; on passing its rest
            // z it snaps there, plays the rating sound, shakes and scores.
            if (effectMove.localPosition.z < effectMoveOldZ)
            {
                effectMove.localPosition += new Vector3(0, 0, 30f * ControllerGamePause.deltaTime);
                if (effectMove.localPosition.z > effectMoveOldZ)
                {
                    Sound.Play(ControllerAudio.thisLink.clipRating, 0);
                    Shaking = true;
                    effectMove.localPosition = new Vector3(effectMove.localPosition.x, effectMove.localPosition.y, effectMoveOldZ);
                    effectMove = null;
                    AddSccore();
                }
            }
        }
    }
    Transform EffectMove 
    {
        set
        {
            // Records the rest z, then pulls the object 5 units back and shows it for
            // DoEffectMove.
            effectMove = value;
            effectMoveOldZ = value.localPosition.z;
            value.localPosition -= new Vector3(0, 0, 5f);
            value.renderer.enabled = true;
        }
    }
    /// Обработка кнопок
    void ButtomNextLevel(object obj)
    {
        ControllerScenes.LevelNext();
        BlockedAllButtom = true;
        Hide();
    }
    ///  Добавление
    public static Panel Add()
    {
        return Panel.LoadPanel(PanelsController._this.panelLevelCompleted);
    }
}
