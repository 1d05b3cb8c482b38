/*
 * Keeps five-entry leaderboards for twenty levels in each of three game modes, fills them with
 * default names and values, loads and saves them as a text file, and ranks new results into them.
 * Start builds a fresh object for every slot, writes the defaults, then lets rank.txt in the
 * config folder overwrite the boards it lists, so these steps must run in that order. AddRankData
 * routes a result by mode and level to AddAndSort, which replaces the last slot and re-sorts the
 * board in place. Loading, saving, CreateRankData and the lookups by mode and level reach the
 * boards through the lowercase keys of GetArrayFromString.
 */
using System;
using UnityEngine;
using System.IO;
using System.Text;
using System.Globalization;

//-------------------------------------------------------------------------------------------------

public class RankManager : UnitySingletonPersistent<RankManager>

{
    //---------------------------------------------------------------------------------------------

    private                     RankData        tempRD = new RankData () ;

    /// <summary>
    /// The twenty adventure boards, one five-slot array per level. The initializer only sizes each
    /// array, so its slots hold null until CreateRankData puts an object in each one. Nothing may
    /// read or write a slot before Start has run. AddAdventureRankData ranks these boards
    /// ascending, so after a sort the smallest value sits at index 0.
    /// </summary>
    public                      RankData[]      adventureLevel1     = new RankData[5] ;
    public                      RankData[]      adventureLevel2     = new RankData[5] ;
    public                      RankData[]      adventureLevel3     = new RankData[5] ;
    public                      RankData[]      adventureLevel4     = new RankData[5] ;
    public                      RankData[]      adventureLevel5     = new RankData[5] ;
    public                      RankData[]      adventureLevel6     = new RankData[5] ;
    public                      RankData[]      adventureLevel7     = new RankData[5] ;
    public                      RankData[]      adventureLevel8     = new RankData[5] ;
    public                      RankData[]      adventureLevel9     = new RankData[5] ;
    public                      RankData[]      adventureLevel10    = new RankData[5] ;
    public                      RankData[]      adventureLevel11    = new RankData[5] ;
    public                      RankData[]      adventureLevel12    = new RankData[5] ;
    public                      RankData[]      adventureLevel13    = new RankData[5] ;
    public                      RankData[]      adventureLevel14    = new RankData[5] ;
    public                      RankData[]      adventureLevel15    = new RankData[5] ;
    public                      RankData[]      adventureLevel16    = new RankData[5] ;
    public                      RankData[]      adventureLevel17    = new RankData[5] ;
    public                      RankData[]      adventureLevel18    = new RankData[5] ;
    public                      RankData[]      adventureLevel19    = new RankData[5] ;
    /// <summary>
    /// Level 20 is the highest adventure level that CreateRankData, AddAdventureRankData,
    /// GetArrayFromString and SaveRankData handle. A board added after it needs a field here, a
    /// case in each switch, a key in the save list and a wider loop bound, or it stays null or is
    /// skipped.
    /// </summary>
    public                      RankData[]      adventureLevel20    = new RankData[5] ;


    /// <summary>
    /// The twenty time trial boards, five slots each, with the same rule that slots stay null until
    /// CreateRankData runs. AddTimeRankData sorts them descending, so the largest value sits at
    /// index 0, which is the reverse of the adventure and challenge boards.
    /// </summary>
    public                      RankData[]      timeTrialLevel1     = new RankData[5] ;
    public                      RankData[]      timeTrialLevel2     = new RankData[5] ;
    public                      RankData[]      timeTrialLevel3     = new RankData[5] ;
    public                      RankData[]      timeTrialLevel4     = new RankData[5] ;
    public                      RankData[]      timeTrialLevel5     = new RankData[5] ;
    public                      RankData[]      timeTrialLevel6     = new RankData[5] ;
    public                      RankData[]      timeTrialLevel7     = new RankData[5] ;
    public                      RankData[]      timeTrialLevel8     = new RankData[5] ;
    public                      RankData[]      timeTrialLevel9     = new RankData[5] ;
    public                      RankData[]      timeTrialLevel10    = new RankData[5] ;
    public                      RankData[]      timeTrialLevel11    = new RankData[5] ;
    public                      RankData[]      timeTrialLevel12    = new RankData[5] ;
    public                      RankData[]      timeTrialLevel13    = new RankData[5] ;
    public                      RankData[]      timeTrialLevel14    = new RankData[5] ;
    public                      RankData[]      timeTrialLevel15    = new RankData[5] ;
    public                      RankData[]      timeTrialLevel16    = new RankData[5] ;
    public                      RankData[]      timeTrialLevel17    = new RankData[5] ;
    public                      RankData[]      timeTrialLevel18    = new RankData[5] ;
    public                      RankData[]      timeTrialLevel19    = new RankData[5] ;
    /// <summary>
    /// GetRankNumber, GetHighestRankNumber and GetRankData build the key "timetriallevel" plus a
    /// level number by lowercasing GameMode.TimeTrial. The field set, the switch keys and the enum
    /// name must stay in step for those lookups to find these arrays.
    /// </summary>
    public                      RankData[]      timeTrialLevel20    = new RankData[5] ;


    /// <summary>
    /// The twenty challenge boards, ranked ascending like the adventure boards. Their defaults are
    /// not written out one by one: ResetChallenge derives each one from the adventure board with
    /// the same level number.
    /// </summary>
    public                      RankData[]      challengeLevel1     = new RankData[5] ;
    public                      RankData[]      challengeLevel2     = new RankData[5] ;
    public                      RankData[]      challengeLevel3     = new RankData[5] ;
    public                      RankData[]      challengeLevel4     = new RankData[5] ;
    public                      RankData[]      challengeLevel5     = new RankData[5] ;
    public                      RankData[]      challengeLevel6     = new RankData[5] ;
    public                      RankData[]      challengeLevel7     = new RankData[5] ;
    public                      RankData[]      challengeLevel8     = new RankData[5] ;
    public                      RankData[]      challengeLevel9     = new RankData[5] ;
    public                      RankData[]      challengeLevel10    = new RankData[5] ;
    public                      RankData[]      challengeLevel11    = new RankData[5] ;
    public                      RankData[]      challengeLevel12    = new RankData[5] ;
    public                      RankData[]      challengeLevel13    = new RankData[5] ;
    public                      RankData[]      challengeLevel14    = new RankData[5] ;
    public                      RankData[]      challengeLevel15    = new RankData[5] ;
    public                      RankData[]      challengeLevel16    = new RankData[5] ;
    public                      RankData[]      challengeLevel17    = new RankData[5] ;
    public                      RankData[]      challengeLevel18    = new RankData[5] ;
    public                      RankData[]      challengeLevel19    = new RankData[5] ;
    /// <summary>
    /// Sixty boards in all, three modes times twenty levels, each with five slots, which makes 300
    /// entries. SaveRankData writes them as 60 lines.
    /// </summary>
    public                      RankData[]      challengeLevel20    = new RankData[5] ;

    //---------------------------------------------------------------------------------------------

    public void Start ()
    {
        // This must come first. Reset writes a name and value through every slot, and before this
        // call each slot still holds the null that the array initializer left there.
        CreateRankData () ;
        // Reset runs before the file is read. A board that rank.txt leaves out keeps these
        // defaults, and so do the slots of a board that the file lists with fewer than five
        // entries.
        Reset () ;

        // ReadRankData and SaveRankData build this path the same way, from the folder
        // ConfigManager supplies and the fixed name rank.txt. All three places must agree for a
        // saved file to be found again.
        string rsf = Path.Combine ( ConfigManager.Instance.configFolder , "rank.txt" ) ;

        // When no file exists yet, the boards keep their defaults. The file only appears once
        // SaveRankData is called.
        if ( File.Exists ( rsf ) )
        {
            // ReadRankData builds the path and reads the file itself. The check above only decides
            // whether it is called.
            ReadRankData () ;
        }
    }

    //---------------------------------------------------------------------------------------------

    public void CreateRankData ()
    {
        // The prefix plus the loop number gives the keys "adventurelevel1" to "adventurelevel20".
        // These are exactly the lowercase strings GetArrayFromString switches on.
        string rd = "adventurelevel" ;

        for ( int i = 1 ; i <= 20 ; i++ )
        {
            // GetArrayFromString hands back the field's own array, not a copy, so filling
            // singleTemp fills the board field itself.
            RankData[] singleTemp = GetArrayFromString ( rd + i.ToString () ) ;
            for ( int j = 0 ; j < singleTemp.Length ; j++ )
            {
                // Each slot gets its own new RankData, so no two slots share an object. The swaps
                // in AddAndSort move contents between slot objects and rely on them being
                // distinct. A second call replaces every current entry with a new object, and
                // Reset is then needed to give those objects values.
                singleTemp[j] = new RankData () ;
            }
        }

        // The same fill is repeated for the time trial keys "timetriallevel1" to
        // "timetriallevel20".
        rd = "timetriallevel" ;

        for ( int i = 1 ; i <= 20 ; i++ )
        {
            RankData[] singleTemp = GetArrayFromString ( rd + i.ToString () ) ;
            for ( int j = 0 ; j < singleTemp.Length ; j++ )
            {
                singleTemp[j] = new RankData () ;
            }
        }

        // The challenge boards come last. ResetChallenge later copies into these objects field by
        // field, so they must exist before Reset runs.
        rd = "challengelevel" ;

        for ( int i = 1 ; i <= 20 ; i++ )
        {
            RankData[] singleTemp = GetArrayFromString ( rd + i.ToString () ) ;
            for ( int j = 0 ; j < singleTemp.Length ; j++ )
            {
                singleTemp[j] = new RankData () ;
            }
        }
    }

    //-------------------------------------------------------------------------
    //                          RESET RANK DATA
    //-------------------------------------------------------------------------

    public void Reset ()
    {
        // Overwrites every slot of all sixty boards in memory. This discards results that were
        // loaded or added since Start. The file on disk only changes when SaveRankData is called
        // afterwards.
        ResetAdventure () ;
        ResetTimeTrial () ;
        // ResetChallenge reads the adventure boards, so it must run after ResetAdventure. Moving
        // it earlier would copy whatever those boards held before, not their defaults.
        ResetChallenge () ;
    }

    //---------------------------------------------------------------------------------------------

    private void ResetAdventure ()
    {
        // Each adventure board starts with the same five names. Their values rise by 60 from slot
        // 0 to slot 4, which already matches the ascending order AddAndSort keeps. Level 1 holds
        // 60, 120, 180, 240 and 300. Every slot is written by a fixed index, so the order of these
        // statements does not matter.
        adventureLevel1[0].playerName = "Sweet Cookie" ;
        adventureLevel1[0].playerValue = 60 ;

        adventureLevel1[1].playerName = "Coco Chocell" ;
        adventureLevel1[1].playerValue = 120 ;

        adventureLevel1[2].playerName = "Vanilla Keks" ;
        adventureLevel1[2].playerValue = 180 ;

        adventureLevel1[3].playerName = "Chef Cherry" ;
        adventureLevel1[3].playerValue = 240 ;

        adventureLevel1[4].playerName = "Cottina Candy" ;
        adventureLevel1[4].playerValue = 300 ;

        //-----------------------------------------------------------------------------------------

        adventureLevel2[0].playerName = "Sweet Cookie" ;
        // Across levels 1 to 5 the first slot climbs by 120 per level: 60, 180, 300, 420, 540.
        // Level 2 therefore runs 180, 240, 300, 360, 420.
        adventureLevel2[0].playerValue = 180 ;

        adventureLevel2[1].playerName = "Coco Chocell" ;
        adventureLevel2[1].playerValue = 240 ;

        adventureLevel2[2].playerName = "Vanilla Keks" ;
        adventureLevel2[2].playerValue = 300 ;

        adventureLevel2[3].playerName = "Chef Cherry" ;
        adventureLevel2[3].playerValue = 360 ;

        adventureLevel2[4].playerName = "Cottina Candy" ;
        adventureLevel2[4].playerValue = 420 ;

        //-----------------------------------------------------------------------------------------

        adventureLevel3[0].playerName = "Sweet Cookie" ;
        adventureLevel3[0].playerValue = 300 ;

        adventureLevel3[1].playerName = "Coco Chocell" ;
        adventureLevel3[1].playerValue = 360 ;

        adventureLevel3[2].playerName = "Vanilla Keks" ;
        adventureLevel3[2].playerValue = 420 ;

        adventureLevel3[3].playerName = "Chef Cherry" ;
        adventureLevel3[3].playerValue = 480 ;

        adventureLevel3[4].playerName = "Cottina Candy" ;
        adventureLevel3[4].playerValue = 540 ;

        //-----------------------------------------------------------------------------------------

        adventureLevel4[0].playerName = "Sweet Cookie" ;
        adventureLevel4[0].playerValue = 420 ;

        adventureLevel4[1].playerName = "Coco Chocell" ;
        adventureLevel4[1].playerValue = 480 ;

        adventureLevel4[2].playerName = "Vanilla Keks" ;
        adventureLevel4[2].playerValue = 540 ;

        adventureLevel4[3].playerName = "Chef Cherry" ;
        adventureLevel4[3].playerValue = 600 ;

        adventureLevel4[4].playerName = "Cottina Candy" ;
        adventureLevel4[4].playerValue = 660 ;

        //-----------------------------------------------------------------------------------------

        adventureLevel5[0].playerName = "Sweet Cookie" ;
        adventureLevel5[0].playerValue = 540 ;

        adventureLevel5[1].playerName = "Coco Chocell" ;
        adventureLevel5[1].playerValue = 600 ;

        adventureLevel5[2].playerName = "Vanilla Keks" ;
        adventureLevel5[2].playerValue = 660 ;

        adventureLevel5[3].playerName = "Chef Cherry" ;
        adventureLevel5[3].playerValue = 720 ;

        adventureLevel5[4].playerName = "Cottina Candy" ;
        adventureLevel5[4].playerValue = 780 ;

        //-----------------------------------------------------------------------------------------
        // 06-10
        //-----------------------------------------------------------------------------------------

        adventureLevel6[0].playerName = "Sweet Cookie" ;
        // Level 6 drops back to 180 instead of going on from level 5. Levels 6 to 10 then climb by
        // 120 per level again: 180, 300, 420, 540, 660.
        adventureLevel6[0].playerValue = 180 ;

        adventureLevel6[1].playerName = "Coco Chocell" ;
        adventureLevel6[1].playerValue = 240 ;

        adventureLevel6[2].playerName = "Vanilla Keks" ;
        adventureLevel6[2].playerValue = 300 ;

        adventureLevel6[3].playerName = "Chef Cherry" ;
        adventureLevel6[3].playerValue = 360 ;

        adventureLevel6[4].playerName = "Cottina Candy" ;
        adventureLevel6[4].playerValue = 420 ;

        //-----------------------------------------------------------------------------------------

        adventureLevel7[0].playerName = "Sweet Cookie" ;
        adventureLevel7[0].playerValue = 300 ;

        adventureLevel7[1].playerName = "Coco Chocell" ;
        adventureLevel7[1].playerValue = 360 ;

        adventureLevel7[2].playerName = "Vanilla Keks" ;
        adventureLevel7[2].playerValue = 420 ;

        adventureLevel7[3].playerName = "Chef Cherry" ;
        adventureLevel7[3].playerValue = 480 ;

        adventureLevel7[4].playerName = "Cottina Candy" ;
        adventureLevel7[4].playerValue = 540 ;

        //-----------------------------------------------------------------------------------------

        adventureLevel8[0].playerName = "Sweet Cookie" ;
        adventureLevel8[0].playerValue = 420 ;

        adventureLevel8[1].playerName = "Coco Chocell" ;
        adventureLevel8[1].playerValue = 480 ;

        adventureLevel8[2].playerName = "Vanilla Keks" ;
        adventureLevel8[2].playerValue = 540 ;

        adventureLevel8[3].playerName = "Chef Cherry" ;
        adventureLevel8[3].playerValue = 600 ;

        adventureLevel8[4].playerName = "Cottina Candy" ;
        adventureLevel8[4].playerValue = 660 ;

        //-----------------------------------------------------------------------------------------

        adventureLevel9[0].playerName = "Sweet Cookie" ;
        adventureLevel9[0].playerValue = 540 ;

        adventureLevel9[1].playerName = "Coco Chocell" ;
        adventureLevel9[1].playerValue = 600 ;

        adventureLevel9[2].playerName = "Vanilla Keks" ;
        adventureLevel9[2].playerValue = 660 ;

        adventureLevel9[3].playerName = "Chef Cherry" ;
        adventureLevel9[3].playerValue = 720 ;

        adventureLevel9[4].playerName = "Cottina Candy" ;
        adventureLevel9[4].playerValue = 780 ;

        //-----------------------------------------------------------------------------------------

        adventureLevel10[0].playerName = "Sweet Cookie" ;
        adventureLevel10[0].playerValue = 660 ;

        adventureLevel10[1].playerName = "Coco Chocell" ;
        adventureLevel10[1].playerValue = 720 ;

        adventureLevel10[2].playerName = "Vanilla Keks" ;
        adventureLevel10[2].playerValue = 780 ;

        adventureLevel10[3].playerName = "Chef Cherry" ;
        adventureLevel10[3].playerValue = 840 ;

        adventureLevel10[4].playerName = "Cottina Candy" ;
        adventureLevel10[4].playerValue = 900 ;

        //-----------------------------------------------------------------------------------------
        // 11-15
        //-----------------------------------------------------------------------------------------

        adventureLevel11[0].playerName = "Sweet Cookie" ;
        // Levels 11 to 15 follow the same 120 step from a base of 300, so their first slots read
        // 300, 420, 540, 660, 780.
        adventureLevel11[0].playerValue = 300 ;

        adventureLevel11[1].playerName = "Coco Chocell" ;
        adventureLevel11[1].playerValue = 360 ;

        adventureLevel11[2].playerName = "Vanilla Keks" ;
        adventureLevel11[2].playerValue = 420 ;

        adventureLevel11[3].playerName = "Chef Cherry" ;
        adventureLevel11[3].playerValue = 480 ;

        adventureLevel11[4].playerName = "Cottina Candy" ;
        adventureLevel11[4].playerValue = 540 ;

        //-----------------------------------------------------------------------------------------

        adventureLevel12[0].playerName = "Sweet Cookie" ;
        adventureLevel12[0].playerValue = 420 ;

        adventureLevel12[1].playerName = "Coco Chocell" ;
        adventureLevel12[1].playerValue = 480 ;

        adventureLevel12[2].playerName = "Vanilla Keks" ;
        adventureLevel12[2].playerValue = 540 ;

        adventureLevel12[3].playerName = "Chef Cherry" ;
        adventureLevel12[3].playerValue = 600 ;

        adventureLevel12[4].playerName = "Cottina Candy" ;
        adventureLevel12[4].playerValue = 660 ;

        //-----------------------------------------------------------------------------------------

        adventureLevel13[0].playerName = "Sweet Cookie" ;
        adventureLevel13[0].playerValue = 540 ;

        adventureLevel13[1].playerName = "Coco Chocell" ;
        adventureLevel13[1].playerValue = 600 ;

        adventureLevel13[2].playerName = "Vanilla Keks" ;
        adventureLevel13[2].playerValue = 660 ;

        adventureLevel13[3].playerName = "Chef Cherry" ;
        adventureLevel13[3].playerValue = 720 ;

        adventureLevel13[4].playerName = "Cottina Candy" ;
        adventureLevel13[4].playerValue = 780 ;

        //-----------------------------------------------------------------------------------------

        adventureLevel14[0].playerName = "Sweet Cookie" ;
        adventureLevel14[0].playerValue = 660 ;

        adventureLevel14[1].playerName = "Coco Chocell" ;
        adventureLevel14[1].playerValue = 720 ;

        adventureLevel14[2].playerName = "Vanilla Keks" ;
        adventureLevel14[2].playerValue = 780 ;

        adventureLevel14[3].playerName = "Chef Cherry" ;
        adventureLevel14[3].playerValue = 840 ;

        adventureLevel14[4].playerName = "Cottina Candy" ;
        adventureLevel14[4].playerValue = 900 ;

        //-----------------------------------------------------------------------------------------

        adventureLevel15[0].playerName = "Sweet Cookie" ;
        adventureLevel15[0].playerValue = 780 ;

        adventureLevel15[1].playerName = "Coco Chocell" ;
        adventureLevel15[1].playerValue = 840 ;

        adventureLevel15[2].playerName = "Vanilla Keks" ;
        adventureLevel15[2].playerValue = 900 ;

        adventureLevel15[3].playerName = "Chef Cherry" ;
        adventureLevel15[3].playerValue = 960 ;

        adventureLevel15[4].playerName = "Cottina Candy" ;
        adventureLevel15[4].playerValue = 1020 ;

        //-----------------------------------------------------------------------------------------
        // 16-20
        //-----------------------------------------------------------------------------------------

        adventureLevel16[0].playerName = "Sweet Cookie" ;
        // Levels 16 to 20 step by 240 per level: 540, 780, 1020, 1260, 1500 in the first slot.
        // Within each board the 60 spacing still holds.
        adventureLevel16[0].playerValue = 540 ;

        adventureLevel16[1].playerName = "Coco Chocell" ;
        adventureLevel16[1].playerValue = 600 ;

        adventureLevel16[2].playerName = "Vanilla Keks" ;
        adventureLevel16[2].playerValue = 660 ;

        adventureLevel16[3].playerName = "Chef Cherry" ;
        adventureLevel16[3].playerValue = 720 ;

        adventureLevel16[4].playerName = "Cottina Candy" ;
        adventureLevel16[4].playerValue = 780 ;

        //-----------------------------------------------------------------------------------------

        adventureLevel17[0].playerName = "Sweet Cookie" ;
        adventureLevel17[0].playerValue = 780 ;

        adventureLevel17[1].playerName = "Coco Chocell" ;
        adventureLevel17[1].playerValue = 840 ;

        adventureLevel17[2].playerName = "Vanilla Keks" ;
        adventureLevel17[2].playerValue = 900 ;

        adventureLevel17[3].playerName = "Chef Cherry" ;
        adventureLevel17[3].playerValue = 960 ;

        adventureLevel17[4].playerName = "Cottina Candy" ;
        adventureLevel17[4].playerValue = 1020 ;

        //-----------------------------------------------------------------------------------------

        adventureLevel18[0].playerName = "Sweet Cookie" ;
        // Level 18 runs 1020, 1080, 1140, 1200, 1260. Its last value equals the first value of
        // level 19.
        adventureLevel18[0].playerValue = 1020 ;

        adventureLevel18[1].playerName = "Coco Chocell" ;
        adventureLevel18[1].playerValue = 1080 ;

        adventureLevel18[2].playerName = "Vanilla Keks" ;
        adventureLevel18[2].playerValue = 1140 ;

        adventureLevel18[3].playerName = "Chef Cherry" ;
        adventureLevel18[3].playerValue = 1200 ;

        adventureLevel18[4].playerName = "Cottina Candy" ;
        adventureLevel18[4].playerValue = 1260 ;

        //-----------------------------------------------------------------------------------------

        adventureLevel19[0].playerName = "Sweet Cookie" ;
        adventureLevel19[0].playerValue = 1260 ;

        adventureLevel19[1].playerName = "Coco Chocell" ;
        adventureLevel19[1].playerValue = 1320 ;

        adventureLevel19[2].playerName = "Vanilla Keks" ;
        adventureLevel19[2].playerValue = 1380 ;

        adventureLevel19[3].playerName = "Chef Cherry" ;
        adventureLevel19[3].playerValue = 1440 ;

        adventureLevel19[4].playerName = "Cottina Candy" ;
        adventureLevel19[4].playerValue = 1500 ;

        //-----------------------------------------------------------------------------------------

        adventureLevel20[0].playerName = "Sweet Cookie" ;
        adventureLevel20[0].playerValue = 1500 ;

        adventureLevel20[1].playerName = "Coco Chocell" ;
        adventureLevel20[1].playerValue = 1560 ;

        adventureLevel20[2].playerName = "Vanilla Keks" ;
        adventureLevel20[2].playerValue = 1620 ;

        adventureLevel20[3].playerName = "Chef Cherry" ;
        adventureLevel20[3].playerValue = 1680 ;

        adventureLevel20[4].playerName = "Cottina Candy" ;
        // This 1740 is the largest adventure default. ResetChallenge turns it into 1920 for
        // challenge level 20.
        adventureLevel20[4].playerValue = 1740 ;
    }

    //---------------------------------------------------------------------------------------------

    private void ResetChallenge ()
    {
        // Builds keys such as "challengelevel7" and "adventurelevel7" for the same i. Each
        // challenge board is therefore paired with the adventure board of the same level.
        for ( int i = 1 ; i <= 20 ; i++ )
        {
            RankData[] challengeTemp = GetArrayFromString ( "challengelevel" + i.ToString () ) ;
            // Both lookups return live field arrays. Reading from adventureTemp sees the defaults
            // ResetAdventure has just written.
            RankData[] adventureTemp = GetArrayFromString ( "adventurelevel" + i.ToString () ) ;

            for ( int j = 0 ; j < challengeTemp.Length ; j++ )
            {
                // Slot j copies slot j, so each challenge board lists the names in the same order
                // as its adventure board. Fields are assigned one by one, so the two boards keep
                // separate objects. A later change to one board does not show in the other.
                challengeTemp[j].playerName = adventureTemp[j].playerName ;
                // Adds a flat 180 to each value. Challenge level 1 becomes 240, 300, 360, 420,
                // 480. Because the adventure boards ascend, the copies ascend as well and need no
                // sort.
                challengeTemp[j].playerValue = adventureTemp[j].playerValue + 180 ;
            }
        }
    }

    //---------------------------------------------------------------------------------------------

    private void ResetTimeTrial ()
    {
        //-----------------------------------------------------------------------------------------
        // 01-05
        //-----------------------------------------------------------------------------------------

            timeTrialLevel1[3].playerName  = "Chef Cherry" ;
            // Time trial defaults fall from slot 0 to slot 4, the order the descending sort in
            // AddAndSort keeps. Level 1 holds 1760, 1600, 1440, 1296 and 1166 at indices 0 to 4.
            // The statements write slots in a mixed order, but each one targets a fixed index, so
            // only the index decides the rank.
            timeTrialLevel1[3].playerValue = 1296 ;

            timeTrialLevel1[1].playerName  = "Coco Chocell" ;
            timeTrialLevel1[1].playerValue = 1600 ;

            timeTrialLevel1[2].playerName  = "Vanilla Keks" ;
            timeTrialLevel1[2].playerValue = 1440 ;

            timeTrialLevel1[4].playerName  = "Cottina Candy" ;
            timeTrialLevel1[4].playerValue = 1166 ;

            timeTrialLevel1[0].playerName  = "Sweet Cookie" ;
            timeTrialLevel1[0].playerValue = 1760 ;

        //-----------------------------------------------------------------------------------------

            timeTrialLevel2[0].playerName  = "Sweet Cookie" ;
            // Level 2 is written in index order, 2777 down to 1840. It gives the same kind of
            // descending board as level 1.
            timeTrialLevel2[0].playerValue = 2777 ;

            timeTrialLevel2[1].playerName  = "Coco Chocell" ;
            timeTrialLevel2[1].playerValue = 2525 ;

            timeTrialLevel2[2].playerName  = "Vanilla Keks" ;
            timeTrialLevel2[2].playerValue = 2272 ;

            timeTrialLevel2[3].playerName  = "Chef Cherry" ;
            timeTrialLevel2[3].playerValue = 2045 ;

            timeTrialLevel2[4].playerName  = "Cottina Candy" ;
            timeTrialLevel2[4].playerValue = 1840 ;

        //-----------------------------------------------------------------------------------------

            timeTrialLevel3[0].playerName  = "Sweet Cookie" ;
            // Each level has its own range of values. Level 3 runs from 14231 down to 10698. The
            // code never compares values across levels, only within one board.
            timeTrialLevel3[0].playerValue = 14231 ;

            timeTrialLevel3[1].playerName  = "Coco Chocell" ;
            timeTrialLevel3[1].playerValue = 13300 ;

            timeTrialLevel3[2].playerName  = "Vanilla Keks" ;
            timeTrialLevel3[2].playerValue = 12369 ;

            timeTrialLevel3[3].playerName  = "Chef Cherry" ;
            timeTrialLevel3[3].playerValue = 11503 ;

            timeTrialLevel3[4].playerName  = "Cottina Candy" ;
            timeTrialLevel3[4].playerValue = 10698 ;

        //-----------------------------------------------------------------------------------------

            timeTrialLevel4[1].playerName  = "Coco Chocell" ;
            // From level 4 onward slot 0 is written last. Slot 0 still ends up holding the largest
            // value: 13020 here against 12400 in slot 1.
            timeTrialLevel4[1].playerValue = 12400 ;

            timeTrialLevel4[2].playerName  = "Vanilla Keks" ;
            timeTrialLevel4[2].playerValue = 11780 ;

            timeTrialLevel4[3].playerName  = "Chef Cherry" ;
            timeTrialLevel4[3].playerValue = 11191 ;

            timeTrialLevel4[4].playerName  = "Cottina Candy" ;
            timeTrialLevel4[4].playerValue = 10631 ;

            timeTrialLevel4[0].playerName  = "Sweet Cookie" ;
            timeTrialLevel4[0].playerValue = 13020 ;

        //-----------------------------------------------------------------------------------------

            timeTrialLevel5[1].playerName  = "Coco Chocell" ;
            timeTrialLevel5[1].playerValue = 14300 ;

            timeTrialLevel5[2].playerName  = "Vanilla Keks" ;
            timeTrialLevel5[2].playerValue = 13585 ;

            timeTrialLevel5[3].playerName  = "Chef Cherry" ;
            timeTrialLevel5[3].playerValue = 12906 ;

            timeTrialLevel5[4].playerName  = "Cottina Candy" ;
            timeTrialLevel5[4].playerValue = 12260 ;

            timeTrialLevel5[0].playerName  = "Sweet Cookie" ;
            timeTrialLevel5[0].playerValue = 15015 ;

        //-----------------------------------------------------------------------------------------
        // 06-10
        //-----------------------------------------------------------------------------------------

            timeTrialLevel6[1].playerName  = "Coco Chocell" ;
            // Level 6 runs 11802, 11240, 10678, 10144, 9636 from slot 0 to slot 4. A result below
            // 9636 is turned away by the check in AddAndSort.
            timeTrialLevel6[1].playerValue = 11240 ;

            timeTrialLevel6[2].playerName  = "Vanilla Keks" ;
            timeTrialLevel6[2].playerValue = 10678 ;

            timeTrialLevel6[3].playerName  = "Chef Cherry" ;
            timeTrialLevel6[3].playerValue = 10144 ;

            timeTrialLevel6[4].playerName  = "Cottina Candy" ;
            timeTrialLevel6[4].playerValue = 9636 ;

            timeTrialLevel6[0].playerName  = "Sweet Cookie" ;
            timeTrialLevel6[0].playerValue = 11802 ;

        //-----------------------------------------------------------------------------------------

            timeTrialLevel7[1].playerName  = "Coco Chocell" ;
            timeTrialLevel7[1].playerValue = 9380 ;

            timeTrialLevel7[2].playerName  = "Vanilla Keks" ;
            timeTrialLevel7[2].playerValue = 8911 ;

            timeTrialLevel7[3].playerName  = "Chef Cherry" ;
            timeTrialLevel7[3].playerValue = 8465 ;

            timeTrialLevel7[4].playerName  = "Cottina Candy" ;
            timeTrialLevel7[4].playerValue = 8042 ;

            timeTrialLevel7[0].playerName  = "Sweet Cookie" ;
            timeTrialLevel7[0].playerValue = 9849 ;

        //-----------------------------------------------------------------------------------------

            timeTrialLevel8[1].playerName  = "Coco Chocell" ;
            timeTrialLevel8[1].playerValue = 9300 ;

            timeTrialLevel8[2].playerName  = "Vanilla Keks" ;
            timeTrialLevel8[2].playerValue = 8835 ;

            timeTrialLevel8[3].playerName  = "Chef Cherry" ;
            timeTrialLevel8[3].playerValue = 8393 ;

            timeTrialLevel8[4].playerName  = "Cottina Candy" ;
            timeTrialLevel8[4].playerValue = 7973 ;

            timeTrialLevel8[0].playerName  = "Sweet Cookie" ;
            timeTrialLevel8[0].playerValue = 9765 ;

        //-----------------------------------------------------------------------------------------

            timeTrialLevel9[1].playerName  = "Coco Chocell" ;
            timeTrialLevel9[1].playerValue = 18200 ;

            timeTrialLevel9[2].playerName  = "Vanilla Keks" ;
            timeTrialLevel9[2].playerValue = 17290 ;

            timeTrialLevel9[3].playerName  = "Chef Cherry" ;
            timeTrialLevel9[3].playerValue = 16425 ;

            timeTrialLevel9[4].playerName  = "Cottina Candy" ;
            timeTrialLevel9[4].playerValue = 15604 ;

            timeTrialLevel9[0].playerName  = "Sweet Cookie" ;
            timeTrialLevel9[0].playerValue = 19110 ;

        //-----------------------------------------------------------------------------------------

            timeTrialLevel10[1].playerName  = "Coco Chocell" ;
            timeTrialLevel10[1].playerValue = 14900 ;

            timeTrialLevel10[2].playerName  = "Vanilla Keks" ;
            timeTrialLevel10[2].playerValue = 14155 ;

            timeTrialLevel10[3].playerName  = "Chef Cherry" ;
            timeTrialLevel10[3].playerValue = 13447 ;

            timeTrialLevel10[4].playerName  = "Cottina Candy" ;
            timeTrialLevel10[4].playerValue = 12774 ;

            timeTrialLevel10[0].playerName  = "Sweet Cookie" ;
            timeTrialLevel10[0].playerValue = 15645 ;

        //-----------------------------------------------------------------------------------------
        // 11-15
        //-----------------------------------------------------------------------------------------

            timeTrialLevel11[1].playerName  = "Coco Chocell" ;
            // Level 11 runs 11500, 10500, 9450, 8505, 7654.
            timeTrialLevel11[1].playerValue = 10500 ;

            timeTrialLevel11[2].playerName  = "Vanilla Keks" ;
            timeTrialLevel11[2].playerValue = 9450 ;

            timeTrialLevel11[3].playerName  = "Chef Cherry" ;
            timeTrialLevel11[3].playerValue = 8505 ;

            timeTrialLevel11[4].playerName  = "Cottina Candy" ;
            timeTrialLevel11[4].playerValue = 7654 ;

            timeTrialLevel11[0].playerName  = "Sweet Cookie" ;
            timeTrialLevel11[0].playerValue = 11500 ;

        //-----------------------------------------------------------------------------------------

            timeTrialLevel12[1].playerName  = "Coco Chocell" ;
            timeTrialLevel12[1].playerValue = 14600 ;

            timeTrialLevel12[2].playerName  = "Vanilla Keks" ;
            timeTrialLevel12[2].playerValue = 13140 ;

            timeTrialLevel12[3].playerName  = "Chef Cherry" ;
            timeTrialLevel12[3].playerValue = 11826 ;

            timeTrialLevel12[4].playerName  = "Cottina Candy" ;
            timeTrialLevel12[4].playerValue = 10643 ;

            timeTrialLevel12[0].playerName  = "Sweet Cookie" ;
            timeTrialLevel12[0].playerValue = 16060 ;

        //-----------------------------------------------------------------------------------------

            timeTrialLevel13[1].playerName  = "Coco Chocell" ;
            timeTrialLevel13[1].playerValue = 25200 ;

            timeTrialLevel13[2].playerName  = "Vanilla Keks" ;
            timeTrialLevel13[2].playerValue = 22680 ;

            timeTrialLevel13[3].playerName  = "Chef Cherry" ;
            timeTrialLevel13[3].playerValue = 20412 ;

            timeTrialLevel13[4].playerName  = "Cottina Candy" ;
            timeTrialLevel13[4].playerValue = 18370 ;

            timeTrialLevel13[0].playerName  = "Sweet Cookie" ;
            timeTrialLevel13[0].playerValue = 27720 ;

        //-----------------------------------------------------------------------------------------

            timeTrialLevel14[1].playerName  = "Coco Chocell" ;
            timeTrialLevel14[1].playerValue = 20900 ;

            timeTrialLevel14[2].playerName  = "Vanilla Keks" ;
            timeTrialLevel14[2].playerValue = 18810 ;

            timeTrialLevel14[3].playerName  = "Chef Cherry" ;
            timeTrialLevel14[3].playerValue = 16929 ;

            timeTrialLevel14[4].playerName  = "Cottina Candy" ;
            timeTrialLevel14[4].playerValue = 15236 ;

            timeTrialLevel14[0].playerName  = "Sweet Cookie" ;
            timeTrialLevel14[0].playerValue = 22990 ;

        //-----------------------------------------------------------------------------------------

            timeTrialLevel15[1].playerName  = "Coco Chocell" ;
            timeTrialLevel15[1].playerValue = 19200 ;

            timeTrialLevel15[2].playerName  = "Vanilla Keks" ;
            timeTrialLevel15[2].playerValue = 17280 ;

            timeTrialLevel15[3].playerName  = "Chef Cherry" ;
            timeTrialLevel15[3].playerValue = 15552 ;

            timeTrialLevel15[4].playerName  = "Cottina Candy" ;
            timeTrialLevel15[4].playerValue = 13996 ;

            timeTrialLevel15[0].playerName  = "Sweet Cookie" ;
            timeTrialLevel15[0].playerValue = 21120 ;

        //-----------------------------------------------------------------------------------------
        // 16-20
        //-----------------------------------------------------------------------------------------

            timeTrialLevel16[1].playerName  = "Coco Chocell" ;
            // Level 16 runs 28997, 27100, 25203, 23438, 21798.
            timeTrialLevel16[1].playerValue = 27100 ;

            timeTrialLevel16[2].playerName  = "Vanilla Keks" ;
            timeTrialLevel16[2].playerValue = 25203 ;

            timeTrialLevel16[3].playerName  = "Chef Cherry" ;
            timeTrialLevel16[3].playerValue = 23438 ;

            timeTrialLevel16[4].playerName  = "Cottina Candy" ;
            timeTrialLevel16[4].playerValue = 21798 ;

            timeTrialLevel16[0].playerName  = "Sweet Cookie" ;
            timeTrialLevel16[0].playerValue = 28997 ;

        //-----------------------------------------------------------------------------------------

            timeTrialLevel17[1].playerName  = "Coco Chocell" ;
            timeTrialLevel17[1].playerValue = 28700 ;

            timeTrialLevel17[2].playerName  = "Vanilla Keks" ;
            timeTrialLevel17[2].playerValue = 26691 ;

            timeTrialLevel17[3].playerName  = "Chef Cherry" ;
            timeTrialLevel17[3].playerValue = 24822 ;

            timeTrialLevel17[4].playerName  = "Cottina Candy" ;
            timeTrialLevel17[4].playerValue = 23085 ;

            timeTrialLevel17[0].playerName  = "Sweet Cookie" ;
            timeTrialLevel17[0].playerValue = 30709 ;

        //-----------------------------------------------------------------------------------------

            timeTrialLevel18[1].playerName  = "Coco Chocell" ;
            timeTrialLevel18[1].playerValue = 23400 ;

            timeTrialLevel18[2].playerName  = "Vanilla Keks" ;
            timeTrialLevel18[2].playerValue = 21762 ;

            timeTrialLevel18[3].playerName  = "Chef Cherry" ;
            timeTrialLevel18[3].playerValue = 20238 ;

            timeTrialLevel18[4].playerName  = "Cottina Candy" ;
            timeTrialLevel18[4].playerValue = 18821 ;

            timeTrialLevel18[0].playerName  = "Sweet Cookie" ;
            timeTrialLevel18[0].playerValue = 25038 ;

        //-----------------------------------------------------------------------------------------

            timeTrialLevel19[1].playerName  = "Coco Chocell" ;
            timeTrialLevel19[1].playerValue = 11600 ;

            timeTrialLevel19[2].playerName  = "Vanilla Keks" ;
            timeTrialLevel19[2].playerValue = 10788 ;

            timeTrialLevel19[3].playerName  = "Chef Cherry" ;
            timeTrialLevel19[3].playerValue = 10032 ;

            timeTrialLevel19[4].playerName  = "Cottina Candy" ;
            timeTrialLevel19[4].playerValue = 9330 ;

            timeTrialLevel19[0].playerName  = "Sweet Cookie" ;
            timeTrialLevel19[0].playerValue = 12412 ;

        //-----------------------------------------------------------------------------------------

            timeTrialLevel20[1].playerName  = "Coco Chocell" ;
            timeTrialLevel20[1].playerValue = 18600 ;

            timeTrialLevel20[2].playerName  = "Vanilla Keks" ;
            timeTrialLevel20[2].playerValue = 17298 ;

            timeTrialLevel20[3].playerName  = "Chef Cherry" ;
            timeTrialLevel20[3].playerValue = 16087 ;

            timeTrialLevel20[4].playerName  = "Cottina Candy" ;
            timeTrialLevel20[4].playerValue = 14961 ;

            timeTrialLevel20[0].playerName  = "Sweet Cookie" ;
            // Level 20 ends with 19902 in slot 0, written after the other four slots. Every time
            // trial board now falls from index 0 to index 4.
            timeTrialLevel20[0].playerValue = 19902 ;
    }

    //---------------------------------------------------------------------------------------------

    public void ReadRankData ()
    {
        // Only '=' separates the key from the data.
        char[] separatorCharArray = new char[] { '=' } ;

        // This is the same path Start checked, built here again.
        string rsf = Path.Combine ( ConfigManager.Instance.configFolder , "rank.txt" ) ;

        // Reads as UTF-16 to match the encoding SaveRankData writes with. ReadAllLines splits on
        // "\r\n", "\n" or "\r", so a file saved with any platform's Environment.NewLine reads back
        // line by line.
        string[] lines = File.ReadAllLines ( rsf , Encoding.Unicode ) ;

        foreach ( string line in lines )
        {
            // The empty check must come before the test of line[0], which would throw on an empty
            // string. A line holding only spaces is not empty and goes on to be parsed.
            if ( line == string.Empty ) { continue ; }
            // A '#' in the first column makes the line a remark that the loader skips.
            // SaveRankData writes no such lines, so remarks added by hand are lost at the next
            // save.
            if ( line[0] == '#' ) { continue ; }

            // With a split count of 2, only the first '=' separates the key from the data. For
            // "adventurelevel1=Sweet Cookie:60, Coco Chocell:120, " this gives "adventurelevel1"
            // and "Sweet Cookie:60, Coco Chocell:120, ".
            string[] values = line.Split ( separatorCharArray , 2 ) ;

            // The key is lowercased, so "AdventureLevel1" matches as well. It is not trimmed, so
            // it must sit directly against the '='. The returned array is the live board, and the
            // writes below change it in place.
            RankData[] singleTemp = GetArrayFromString ( values [0].ToString ().ToLower () ) ;

            // Trimming drops the trailing space of the final ", ". The split on ',' then leaves an
            // empty last piece. For the example above the pieces are "Sweet Cookie:60", " Coco
            // Chocell:120" and "".
            string[] data = values [1].Trim ().Split ( new char[] { ',' } ) ;

            // COUNT is the next slot to fill. It restarts at 0 for every line, so each line fills
            // its own board from slot 0 onward.
            int COUNT = 0 ;

            foreach ( string tempData in data )
            {
                // This trimmed copy only serves the emptiness test. The parse below trims the
                // original piece again.
                string td = tempData.Trim () ;

                // Empty pieces, such as the one after the trailing comma, are skipped without
                // using up a slot.
                if ( td == string.Empty ) { continue ; }

                // At most five entries per line are taken, the fixed size of every board. Later
                // pieces on the same line are ignored.
                if ( COUNT >= 5 ) { break ; }

                // "Sweet Cookie:60" splits into "Sweet Cookie" and "60". Only the first two parts
                // are used, so a name that itself holds ':' or ',' does not come back as it was
                // written.
                string[] thisData = tempData.Trim ().Split ( new char[] { ':' } ) ;

                    // Spaces around the name are removed, which undoes the space CombineData
                    // leaves after each ", ".
                    string  tPlayerName =       thisData [0].Trim ();
                    // The value is parsed as a float with the invariant culture that CombineData
                    // writes. Example: "Sweet Cookie:60" gives name "Sweet Cookie" and value 60.
                    float   tPlayerValue = System.Convert.ToSingle ( thisData [1].Trim () , CultureInfo.InvariantCulture ) ;

                // Entries are stored in file order with no sort. The order in the file therefore
                // becomes the rank order. Slots after the last entry on the line keep what they
                // had, normally the Reset defaults.
                singleTemp [COUNT].playerName = tPlayerName ;
                // The value lands in the existing slot object. The array still holds the objects
                // CreateRankData made.
                singleTemp [COUNT].playerValue = tPlayerValue ;

                // Counts only entries that were stored, so skipped empty pieces do not leave gaps.
                COUNT++ ;
            }
        }
    }

    //---------------------------------------------------------------------------------------------

    public void SaveRankData ()
    {
        // This is the same path Start and ReadRankData use, so the file written here is the one
        // loaded on the next Start.
        string rsf = Path.Combine ( ConfigManager.Instance.configFolder , "rank.txt" ) ;

        // The text is built up one line per board and written in a single call at the end.
        // WriteAllText replaces any existing file with UTF-16 text, the encoding ReadRankData
        // expects.
        string allRankData = string.Empty ;

        //-----------------------------------------------------------------------------------------

        allRankData = allRankData + "adventurelevel1=" + CombineData ( GetArrayFromString ( "adventurelevel1" ) ) +        Environment.NewLine ;
        // Each line is the key, then '=', then the board's entries from CombineData. The key must
        // equal a GetArrayFromString case for ReadRankData to find its board again.
        allRankData = allRankData + "adventurelevel2=" + CombineData ( GetArrayFromString ( "adventurelevel2" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "adventurelevel3=" + CombineData ( GetArrayFromString ( "adventurelevel3" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "adventurelevel4=" + CombineData ( GetArrayFromString ( "adventurelevel4" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "adventurelevel5=" + CombineData ( GetArrayFromString ( "adventurelevel5" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "adventurelevel6=" + CombineData ( GetArrayFromString ( "adventurelevel6" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "adventurelevel7=" + CombineData ( GetArrayFromString ( "adventurelevel7" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "adventurelevel8=" + CombineData ( GetArrayFromString ( "adventurelevel8" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "adventurelevel9=" + CombineData ( GetArrayFromString ( "adventurelevel9" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "adventurelevel10=" + CombineData ( GetArrayFromString ( "adventurelevel10" ) ) +      Environment.NewLine ;

        allRankData = allRankData + "adventurelevel11=" + CombineData ( GetArrayFromString ( "adventurelevel11" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "adventurelevel12=" + CombineData ( GetArrayFromString ( "adventurelevel12" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "adventurelevel13=" + CombineData ( GetArrayFromString ( "adventurelevel13" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "adventurelevel14=" + CombineData ( GetArrayFromString ( "adventurelevel14" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "adventurelevel15=" + CombineData ( GetArrayFromString ( "adventurelevel15" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "adventurelevel16=" + CombineData ( GetArrayFromString ( "adventurelevel16" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "adventurelevel17=" + CombineData ( GetArrayFromString ( "adventurelevel17" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "adventurelevel18=" + CombineData ( GetArrayFromString ( "adventurelevel18" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "adventurelevel19=" + CombineData ( GetArrayFromString ( "adventurelevel19" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "adventurelevel20=" + CombineData ( GetArrayFromString ( "adventurelevel20" ) ) +      Environment.NewLine ;

        //-----------------------------------------------------------------------------------------

        allRankData = allRankData + "timetriallevel1=" + CombineData ( GetArrayFromString ( "timetriallevel1" ) ) +        Environment.NewLine ;
        // Time trial boards use the same line format. ReadRankData finds boards by key, not by
        // line position, so the order of lines in the file does not affect loading.
        allRankData = allRankData + "timetriallevel2=" + CombineData ( GetArrayFromString ( "timetriallevel2" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "timetriallevel3=" + CombineData ( GetArrayFromString ( "timetriallevel3" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "timetriallevel4=" + CombineData ( GetArrayFromString ( "timetriallevel4" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "timetriallevel5=" + CombineData ( GetArrayFromString ( "timetriallevel5" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "timetriallevel6=" + CombineData ( GetArrayFromString ( "timetriallevel6" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "timetriallevel7=" + CombineData ( GetArrayFromString ( "timetriallevel7" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "timetriallevel8=" + CombineData ( GetArrayFromString ( "timetriallevel8" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "timetriallevel9=" + CombineData ( GetArrayFromString ( "timetriallevel9" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "timetriallevel10=" + CombineData ( GetArrayFromString ( "timetriallevel10" ) ) +      Environment.NewLine ;

        allRankData = allRankData + "timetriallevel11=" + CombineData ( GetArrayFromString ( "timetriallevel11" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "timetriallevel12=" + CombineData ( GetArrayFromString ( "timetriallevel12" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "timetriallevel13=" + CombineData ( GetArrayFromString ( "timetriallevel13" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "timetriallevel14=" + CombineData ( GetArrayFromString ( "timetriallevel14" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "timetriallevel15=" + CombineData ( GetArrayFromString ( "timetriallevel15" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "timetriallevel16=" + CombineData ( GetArrayFromString ( "timetriallevel16" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "timetriallevel17=" + CombineData ( GetArrayFromString ( "timetriallevel17" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "timetriallevel18=" + CombineData ( GetArrayFromString ( "timetriallevel18" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "timetriallevel19=" + CombineData ( GetArrayFromString ( "timetriallevel19" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "timetriallevel20=" + CombineData ( GetArrayFromString ( "timetriallevel20" ) ) +      Environment.NewLine ;

        //-----------------------------------------------------------------------------------------

        allRankData = allRankData + "challengelevel1=" + CombineData ( GetArrayFromString ( "challengelevel1" ) ) +        Environment.NewLine ;
        // The challenge boards follow. All 60 boards are written every time, including ones still
        // holding defaults.
        allRankData = allRankData + "challengelevel2=" + CombineData ( GetArrayFromString ( "challengelevel2" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "challengelevel3=" + CombineData ( GetArrayFromString ( "challengelevel3" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "challengelevel4=" + CombineData ( GetArrayFromString ( "challengelevel4" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "challengelevel5=" + CombineData ( GetArrayFromString ( "challengelevel5" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "challengelevel6=" + CombineData ( GetArrayFromString ( "challengelevel6" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "challengelevel7=" + CombineData ( GetArrayFromString ( "challengelevel7" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "challengelevel8=" + CombineData ( GetArrayFromString ( "challengelevel8" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "challengelevel9=" + CombineData ( GetArrayFromString ( "challengelevel9" ) ) +        Environment.NewLine ;
        allRankData = allRankData + "challengelevel10=" + CombineData ( GetArrayFromString ( "challengelevel10" ) ) +      Environment.NewLine ;

        allRankData = allRankData + "challengelevel11=" + CombineData ( GetArrayFromString ( "challengelevel11" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "challengelevel12=" + CombineData ( GetArrayFromString ( "challengelevel12" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "challengelevel13=" + CombineData ( GetArrayFromString ( "challengelevel13" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "challengelevel14=" + CombineData ( GetArrayFromString ( "challengelevel14" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "challengelevel15=" + CombineData ( GetArrayFromString ( "challengelevel15" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "challengelevel16=" + CombineData ( GetArrayFromString ( "challengelevel16" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "challengelevel17=" + CombineData ( GetArrayFromString ( "challengelevel17" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "challengelevel18=" + CombineData ( GetArrayFromString ( "challengelevel18" ) ) +      Environment.NewLine ;
        allRankData = allRankData + "challengelevel19=" + CombineData ( GetArrayFromString ( "challengelevel19" ) ) +      Environment.NewLine ;
        // The last line also ends with a newline. ReadAllLines does not produce an extra empty
        // line for it, and ReadRankData would skip one anyway.
        allRankData = allRankData + "challengelevel20=" + CombineData ( GetArrayFromString ( "challengelevel20" ) ) +      Environment.NewLine ;

        //-----------------------------------------------------------------------------------------

        File.WriteAllText ( rsf , allRankData , Encoding.Unicode ) ;
    }

    //---------------------------------------------------------------------------------------------

    private string CombineData ( RankData[] _array )
    {
        // An array with no slots would give an empty string, and the line would then read only
        // "key=".
        string com = string.Empty ;

        for ( int i = 0 ; i < _array.Length ; i++ )
        {
            // Each entry becomes name, ':', value and ", ", with the last entry included. Sweet
            // Cookie with 60 gives "Sweet Cookie:60, ". The invariant culture writes a dot as the
            // decimal mark, so 1.5 becomes "1.5" and never uses a comma, which the reader would
            // split on. The invariant parse in ReadRankData reads it back.
            com += _array[i].playerName.Trim () + ":" + _array[i].playerValue.ToString ( CultureInfo.InvariantCulture ).Trim () + ", " ;
        }

        // The string keeps the trailing ", ". ReadRankData relies on its empty-piece skip to
        // ignore it.
        return com ;
    }

    //---------------------------------------------------------------------------------------------

    public void AddRankData ( GameMode _gameMode , int _levelID , string _playerName , float _playerValue )
    {
        // Adventure and Challenge results go to ascending boards and TimeTrial results to
        // descending ones. Any other GameMode value falls through and adds nothing. For example,
        // TimeTrial, level 3, value 12000 lands in timeTrialLevel3.
        if      ( _gameMode == GameMode.Adventure )     { AddAdventureRankData  ( _levelID , _playerName , _playerValue ) ; }
        else if ( _gameMode == GameMode.TimeTrial )     { AddTimeRankData       ( _levelID , _playerName , _playerValue ) ; }
        else if ( _gameMode == GameMode.Challenge )     { AddChallengeRankData  ( _levelID , _playerName , _playerValue ) ; }
    }

    //---------------------------------------------------------------------------------------------

    private void AddAdventureRankData ( int _levelID , string _playerName , float _playerValue )
    {
        switch ( _levelID )
        {
            // Only level numbers 1 to 20 reach a board. AddAndSort receives the field itself, so
            // the sort changes the stored board.
            case 1  : { AddAndSort ( adventureLevel1  , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 2  : { AddAndSort ( adventureLevel2  , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 3  : { AddAndSort ( adventureLevel3  , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 4  : { AddAndSort ( adventureLevel4  , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 5  : { AddAndSort ( adventureLevel5  , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 6  : { AddAndSort ( adventureLevel6  , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 7  : { AddAndSort ( adventureLevel7  , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 8  : { AddAndSort ( adventureLevel8  , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 9  : { AddAndSort ( adventureLevel9  , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 10 : { AddAndSort ( adventureLevel10 , _playerName , _playerValue , RankType.asc ) ; break ; }

            case 11 : { AddAndSort ( adventureLevel11 , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 12 : { AddAndSort ( adventureLevel12 , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 13 : { AddAndSort ( adventureLevel13 , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 14 : { AddAndSort ( adventureLevel14 , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 15 : { AddAndSort ( adventureLevel15 , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 16 : { AddAndSort ( adventureLevel16 , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 17 : { AddAndSort ( adventureLevel17 , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 18 : { AddAndSort ( adventureLevel18 , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 19 : { AddAndSort ( adventureLevel19 , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 20 : { AddAndSort ( adventureLevel20 , _playerName , _playerValue , RankType.asc ) ; break ; }

            // Any other level number, including 0 or a negative one, is dropped without a change
            // or an error.
            default : break ;
        }
    }

    //---------------------------------------------------------------------------------------------

    private void AddTimeRankData ( int _levelID , string _playerName , float _playerValue )
    {
        switch ( _levelID )
        {
            // Descending: a higher value ranks better, and the entry at index 0 has the largest
            // value.
            case 1  : { AddAndSort ( timeTrialLevel1  , _playerName , _playerValue , RankType.desc ) ; break ; }
            case 2  : { AddAndSort ( timeTrialLevel2  , _playerName , _playerValue , RankType.desc ) ; break ; }
            case 3  : { AddAndSort ( timeTrialLevel3  , _playerName , _playerValue , RankType.desc ) ; break ; }
            case 4  : { AddAndSort ( timeTrialLevel4  , _playerName , _playerValue , RankType.desc ) ; break ; }
            case 5  : { AddAndSort ( timeTrialLevel5  , _playerName , _playerValue , RankType.desc ) ; break ; }
            case 6  : { AddAndSort ( timeTrialLevel6  , _playerName , _playerValue , RankType.desc ) ; break ; }
            case 7  : { AddAndSort ( timeTrialLevel7  , _playerName , _playerValue , RankType.desc ) ; break ; }
            case 8  : { AddAndSort ( timeTrialLevel8  , _playerName , _playerValue , RankType.desc ) ; break ; }
            case 9  : { AddAndSort ( timeTrialLevel9  , _playerName , _playerValue , RankType.desc ) ; break ; }
            case 10 : { AddAndSort ( timeTrialLevel10 , _playerName , _playerValue , RankType.desc ) ; break ; }

            case 11 : { AddAndSort ( timeTrialLevel11 , _playerName , _playerValue , RankType.desc ) ; break ; }
            case 12 : { AddAndSort ( timeTrialLevel12 , _playerName , _playerValue , RankType.desc ) ; break ; }
            case 13 : { AddAndSort ( timeTrialLevel13 , _playerName , _playerValue , RankType.desc ) ; break ; }
            case 14 : { AddAndSort ( timeTrialLevel14 , _playerName , _playerValue , RankType.desc ) ; break ; }
            case 15 : { AddAndSort ( timeTrialLevel15 , _playerName , _playerValue , RankType.desc ) ; break ; }
            case 16 : { AddAndSort ( timeTrialLevel16 , _playerName , _playerValue , RankType.desc ) ; break ; }
            case 17 : { AddAndSort ( timeTrialLevel17 , _playerName , _playerValue , RankType.desc ) ; break ; }
            case 18 : { AddAndSort ( timeTrialLevel18 , _playerName , _playerValue , RankType.desc ) ; break ; }
            case 19 : { AddAndSort ( timeTrialLevel19 , _playerName , _playerValue , RankType.desc ) ; break ; }
            case 20 : { AddAndSort ( timeTrialLevel20 , _playerName , _playerValue , RankType.desc ) ; break ; }

            default : break ;
        }
    }

    //---------------------------------------------------------------------------------------------

    private void AddChallengeRankData ( int _levelID , string _playerName , float _playerValue )
    {
        switch ( _levelID )
        {
            // Challenge boards rank like adventure boards, so the smallest value wins index 0.
            case 1  : { AddAndSort ( challengeLevel1  , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 2  : { AddAndSort ( challengeLevel2  , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 3  : { AddAndSort ( challengeLevel3  , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 4  : { AddAndSort ( challengeLevel4  , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 5  : { AddAndSort ( challengeLevel5  , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 6  : { AddAndSort ( challengeLevel6  , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 7  : { AddAndSort ( challengeLevel7  , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 8  : { AddAndSort ( challengeLevel8  , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 9  : { AddAndSort ( challengeLevel9  , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 10 : { AddAndSort ( challengeLevel10 , _playerName , _playerValue , RankType.asc ) ; break ; }

            case 11 : { AddAndSort ( challengeLevel11 , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 12 : { AddAndSort ( challengeLevel12 , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 13 : { AddAndSort ( challengeLevel13 , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 14 : { AddAndSort ( challengeLevel14 , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 15 : { AddAndSort ( challengeLevel15 , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 16 : { AddAndSort ( challengeLevel16 , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 17 : { AddAndSort ( challengeLevel17 , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 18 : { AddAndSort ( challengeLevel18 , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 19 : { AddAndSort ( challengeLevel19 , _playerName , _playerValue , RankType.asc ) ; break ; }
            case 20 : { AddAndSort ( challengeLevel20 , _playerName , _playerValue , RankType.asc ) ; break ; }

            default : break ;
        }
    }

    //---------------------------------------------------------------------------------------------

    private void AddAndSort ( RankData[] _rankArray , string _playerName , float _playerValue , RankType _rankType = RankType.asc )
    {
        // The last slot is the one that gets dropped. It holds the weakest entry only while the
        // board is already sorted in the same direction as _rankType. A result worse than it
        // stays off the board.
        if ( _rankType == RankType.asc ? _playerValue > _rankArray [_rankArray.Length - 1].playerValue : _playerValue < _rankArray [_rankArray.Length - 1].playerValue ) { return ; }

        // The new result overwrites the fields of the object already in the last slot. The
        // reference is not replaced, so the array keeps the same five objects and the old last
        // entry is lost. An equal value passes the test above, so a tie pushes out the entry that
        // held that value.
        _rankArray [_rankArray.Length - 1].playerName = _playerName ;
        _rankArray [_rankArray.Length - 1].playerValue = _playerValue ;

        // An exchange sort over all five slots, run after the insert. Only the last slot has
        // changed, but the whole board is sorted again.
        if ( _rankType == RankType.asc )
        {
            // For each i, every later slot is compared, and any smaller value is swapped into slot
            // i. After pass i, slot i holds the smallest of slots i to 4. Trace: 60, 120, 180,
            // 240, 300 plus a new 150 becomes 60, 120, 180, 240, 150. Pass 2 swaps 180 and 150,
            // and pass 3 swaps 240 and 180, ending with 60, 120, 150, 180, 240.
            for ( int i = 0 ; i < _rankArray.Length ; i++ )
            {
                for ( int j = i + 1 ; j < _rankArray.Length ; j++ )
                {
                    // The comparison is strict, so two equal values are never exchanged with each
                    // other.
                    if ( _rankArray [j].playerValue < _rankArray [i].playerValue )
                    {
                        // A three-step swap through the shared tempRD field. The objects stay in
                        // their array slots, and only what EqualTo carries moves between them. A
                        // reference a caller got from GetRankData therefore ends up showing
                        // whichever entry moved into that slot.
                        tempRD.EqualTo ( _rankArray [j] ) ;
                        _rankArray [j].EqualTo ( _rankArray [i] ) ;
                        _rankArray [i].EqualTo ( tempRD ) ;
                    }
                }
            }
        }
        else
        {
            // This mirrors the ascending branch with the comparison reversed. Trace for time trial
            // level 1: 1760, 1600, 1440, 1296, 1166 plus a new 1500 becomes 1760, 1600, 1440,
            // 1296, 1500. Pass 2 swaps 1440 and 1500, and pass 3 swaps 1296 and 1440, ending with
            // 1760, 1600, 1500, 1440, 1296. The 1166 is gone.
            for ( int i = 0 ; i < _rankArray.Length ; i++ )
            {
                for ( int j = i + 1 ; j < _rankArray.Length ; j++ )
                {
                    // A larger later value moves up, so the largest value ends at index 0. Equal
                    // values stay where they are.
                    if ( _rankArray [j].playerValue > _rankArray [i].playerValue )
                    {
                        tempRD.EqualTo ( _rankArray [j] ) ;
                        _rankArray [j].EqualTo ( _rankArray [i] ) ;
                        _rankArray [i].EqualTo ( tempRD ) ;
                    }
                }
            }
        }
    }

    //---------------------------------------------------------------------------------------------

    public RankData[] GetArrayFromString ( string _name )
    {
        // Stays null for any key the switch does not list, such as a mixed-case key or level 21.
        RankData[] _result = null ;

        // A switch on a string compares exactly and is case-sensitive. ReadRankData and the
        // mode-and-level lookups lowercase their keys before calling it.
        switch ( _name )
        {
            // Adventure
            case "adventurelevel1"       : { _result = this.adventureLevel1 ; break ; }
            // Each case returns the field reference itself. Callers that write into the result
            // change the stored board.
            case "adventurelevel2"       : { _result = this.adventureLevel2 ; break ; }
            case "adventurelevel3"       : { _result = this.adventureLevel3 ; break ; }
            case "adventurelevel4"       : { _result = this.adventureLevel4 ; break ; }
            case "adventurelevel5"       : { _result = this.adventureLevel5 ; break ; }
            case "adventurelevel6"       : { _result = this.adventureLevel6 ; break ; }
            case "adventurelevel7"       : { _result = this.adventureLevel7 ; break ; }
            case "adventurelevel8"       : { _result = this.adventureLevel8 ; break ; }
            case "adventurelevel9"       : { _result = this.adventureLevel9 ; break ; }
            case "adventurelevel10"      : { _result = this.adventureLevel10 ; break ; }
            case "adventurelevel11"      : { _result = this.adventureLevel11 ; break ; }
            case "adventurelevel12"      : { _result = this.adventureLevel12 ; break ; }
            case "adventurelevel13"      : { _result = this.adventureLevel13 ; break ; }
            case "adventurelevel14"      : { _result = this.adventureLevel14 ; break ; }
            case "adventurelevel15"      : { _result = this.adventureLevel15 ; break ; }
            case "adventurelevel16"      : { _result = this.adventureLevel16 ; break ; }
            case "adventurelevel17"      : { _result = this.adventureLevel17 ; break ; }
            case "adventurelevel18"      : { _result = this.adventureLevel18 ; break ; }
            case "adventurelevel19"      : { _result = this.adventureLevel19 ; break ; }
            case "adventurelevel20"      : { _result = this.adventureLevel20 ; break ; }

            // TimeTrial
            case "timetriallevel1"       : { _result = this.timeTrialLevel1 ; break ; }
            case "timetriallevel2"       : { _result = this.timeTrialLevel2 ; break ; }
            case "timetriallevel3"       : { _result = this.timeTrialLevel3 ; break ; }
            case "timetriallevel4"       : { _result = this.timeTrialLevel4 ; break ; }
            case "timetriallevel5"       : { _result = this.timeTrialLevel5 ; break ; }
            case "timetriallevel6"       : { _result = this.timeTrialLevel6 ; break ; }
            case "timetriallevel7"       : { _result = this.timeTrialLevel7 ; break ; }
            case "timetriallevel8"       : { _result = this.timeTrialLevel8 ; break ; }
            case "timetriallevel9"       : { _result = this.timeTrialLevel9 ; break ; }
            case "timetriallevel10"      : { _result = this.timeTrialLevel10 ; break ; }
            case "timetriallevel11"      : { _result = this.timeTrialLevel11 ; break ; }
            case "timetriallevel12"      : { _result = this.timeTrialLevel12 ; break ; }
            case "timetriallevel13"      : { _result = this.timeTrialLevel13 ; break ; }
            case "timetriallevel14"      : { _result = this.timeTrialLevel14 ; break ; }
            case "timetriallevel15"      : { _result = this.timeTrialLevel15 ; break ; }
            case "timetriallevel16"      : { _result = this.timeTrialLevel16 ; break ; }
            case "timetriallevel17"      : { _result = this.timeTrialLevel17 ; break ; }
            case "timetriallevel18"      : { _result = this.timeTrialLevel18 ; break ; }
            case "timetriallevel19"      : { _result = this.timeTrialLevel19 ; break ; }
            case "timetriallevel20"      : { _result = this.timeTrialLevel20 ; break ; }

            // Challenge
            case "challengelevel1"       : { _result = this.challengeLevel1 ; break ; }
            case "challengelevel2"       : { _result = this.challengeLevel2 ; break ; }
            case "challengelevel3"       : { _result = this.challengeLevel3 ; break ; }
            case "challengelevel4"       : { _result = this.challengeLevel4 ; break ; }
            case "challengelevel5"       : { _result = this.challengeLevel5 ; break ; }
            case "challengelevel6"       : { _result = this.challengeLevel6 ; break ; }
            case "challengelevel7"       : { _result = this.challengeLevel7 ; break ; }
            case "challengelevel8"       : { _result = this.challengeLevel8 ; break ; }
            case "challengelevel9"       : { _result = this.challengeLevel9 ; break ; }
            case "challengelevel10"      : { _result = this.challengeLevel10 ; break ; }
            case "challengelevel11"      : { _result = this.challengeLevel11 ; break ; }
            case "challengelevel12"      : { _result = this.challengeLevel12 ; break ; }
            case "challengelevel13"      : { _result = this.challengeLevel13 ; break ; }
            case "challengelevel14"      : { _result = this.challengeLevel14 ; break ; }
            case "challengelevel15"      : { _result = this.challengeLevel15 ; break ; }
            case "challengelevel16"      : { _result = this.challengeLevel16 ; break ; }
            case "challengelevel17"      : { _result = this.challengeLevel17 ; break ; }
            case "challengelevel18"      : { _result = this.challengeLevel18 ; break ; }
            case "challengelevel19"      : { _result = this.challengeLevel19 ; break ; }
            case "challengelevel20"      : { _result = this.challengeLevel20 ; break ; }

            // Unknown keys end up here and the method returns null.
            default                      : break ;
        }

        return _result ;
    }

    //---------------------------------------------------------------------------------------------

    public string GetStringFromArray ( RankData[] _array )
    {
        // Stays empty when the array is not one of the sixty board fields. The comparison is by
        // reference, so an array with the same contents but a different identity does not match.
        string _result = string.Empty ;

        // Adventure
        if      ( _array == this.adventureLevel1 )      { _result = "adventurelevel1" ; }
        else if ( _array == this.adventureLevel2 )      { _result = "adventurelevel2" ; }
        else if ( _array == this.adventureLevel3 )      { _result = "adventurelevel3" ; }
        else if ( _array == this.adventureLevel4 )      { _result = "adventurelevel4" ; }
        else if ( _array == this.adventureLevel5 )      { _result = "adventurelevel5" ; }
        else if ( _array == this.adventureLevel6 )      { _result = "adventurelevel6" ; }
        else if ( _array == this.adventureLevel7 )      { _result = "adventurelevel7" ; }
        else if ( _array == this.adventureLevel8 )      { _result = "adventurelevel8" ; }
        else if ( _array == this.adventureLevel9 )      { _result = "adventurelevel9" ; }
        else if ( _array == this.adventureLevel10 )     { _result = "adventurelevel10" ; }
        else if ( _array == this.adventureLevel11 )     { _result = "adventurelevel11" ; }
        else if ( _array == this.adventureLevel12 )     { _result = "adventurelevel12" ; }
        else if ( _array == this.adventureLevel13 )     { _result = "adventurelevel13" ; }
        else if ( _array == this.adventureLevel14 )     { _result = "adventurelevel14" ; }
        else if ( _array == this.adventureLevel15 )     { _result = "adventurelevel15" ; }
        else if ( _array == this.adventureLevel16 )     { _result = "adventurelevel16" ; }
        else if ( _array == this.adventureLevel17 )     { _result = "adventurelevel17" ; }
        else if ( _array == this.adventureLevel18 )     { _result = "adventurelevel18" ; }
        else if ( _array == this.adventureLevel19 )     { _result = "adventurelevel19" ; }
        else if ( _array == this.adventureLevel20 )     { _result = "adventurelevel20" ; }

        // TimeTrial
        if      ( _array == this.timeTrialLevel1 )      { _result = "timetriallevel1" ;  }
        else if ( _array == this.timeTrialLevel2 )      { _result = "timetriallevel2" ;  }
        else if ( _array == this.timeTrialLevel3 )      { _result = "timetriallevel3" ;  }
        else if ( _array == this.timeTrialLevel4 )      { _result = "timetriallevel4" ;  }
        else if ( _array == this.timeTrialLevel5 )      { _result = "timetriallevel5" ;  }
        else if ( _array == this.timeTrialLevel6 )      { _result = "timetriallevel6" ;  }
        else if ( _array == this.timeTrialLevel7 )      { _result = "timetriallevel7" ;  }
        else if ( _array == this.timeTrialLevel8 )      { _result = "timetriallevel8" ;  }
        else if ( _array == this.timeTrialLevel9 )      { _result = "timetriallevel9" ;  }
        else if ( _array == this.timeTrialLevel10 )     { _result = "timetriallevel10" ; }
        else if ( _array == this.timeTrialLevel11 )     { _result = "timetriallevel11" ; }
        else if ( _array == this.timeTrialLevel12 )     { _result = "timetriallevel12" ; }
        else if ( _array == this.timeTrialLevel13 )     { _result = "timetriallevel13" ; }
        else if ( _array == this.timeTrialLevel14 )     { _result = "timetriallevel14" ; }
        else if ( _array == this.timeTrialLevel15 )     { _result = "timetriallevel15" ; }
        else if ( _array == this.timeTrialLevel16 )     { _result = "timetriallevel16" ; }
        else if ( _array == this.timeTrialLevel17 )     { _result = "timetriallevel17" ; }
        else if ( _array == this.timeTrialLevel18 )     { _result = "timetriallevel18" ; }
        else if ( _array == this.timeTrialLevel19 )     { _result = "timetriallevel19" ; }
        else if ( _array == this.timeTrialLevel20 )     { _result = "timetriallevel20" ; }

        // Challenge
        if      ( _array == this.challengeLevel1 )      { _result = "challengelevel1" ;  }
        else if ( _array == this.challengeLevel2 )      { _result = "challengelevel2" ;  }
        else if ( _array == this.challengeLevel3 )      { _result = "challengelevel3" ;  }
        else if ( _array == this.challengeLevel4 )      { _result = "challengelevel4" ;  }
        else if ( _array == this.challengeLevel5 )      { _result = "challengelevel5" ;  }
        else if ( _array == this.challengeLevel6 )      { _result = "challengelevel6" ;  }
        else if ( _array == this.challengeLevel7 )      { _result = "challengelevel7" ;  }
        else if ( _array == this.challengeLevel8 )      { _result = "challengelevel8" ;  }
        else if ( _array == this.challengeLevel9 )      { _result = "challengelevel9" ;  }
        else if ( _array == this.challengeLevel10 )     { _result = "challengelevel10" ; }
        else if ( _array == this.challengeLevel11 )     { _result = "challengelevel11" ; }
        else if ( _array == this.challengeLevel12 )     { _result = "challengelevel12" ; }
        else if ( _array == this.challengeLevel13 )     { _result = "challengelevel13" ; }
        else if ( _array == this.challengeLevel14 )     { _result = "challengelevel14" ; }
        else if ( _array == this.challengeLevel15 )     { _result = "challengelevel15" ; }
        else if ( _array == this.challengeLevel16 )     { _result = "challengelevel16" ; }
        else if ( _array == this.challengeLevel17 )     { _result = "challengelevel17" ; }
        else if ( _array == this.challengeLevel18 )     { _result = "challengelevel18" ; }
        else if ( _array == this.challengeLevel19 )     { _result = "challengelevel19" ; }
        else if ( _array == this.challengeLevel20 )     { _result = "challengelevel20" ; }

        // The three chains are independent, so a later chain runs even after an earlier one
        // matched. With the distinct arrays the field initializers create, at most one test is
        // true.
        return _result ;
    }

    //---------------------------------------------------------------------------------------------

    public int GetRankNumber ( GameMode _gameMode , int _levelID , string _playerName , float _playerValue )
    {
        // The key comes from the enum name. GameMode.TimeTrial with level 3 gives "timetrial" plus
        // "level" plus "3", which is "timetriallevel3". This works only while the lowercased enum
        // names equal the key prefixes.
        string rds = _gameMode.ToString ().ToLower () + "level" + _levelID.ToString () ;
        RankData[] rd = GetArrayFromString ( rds ) ;

        // Scans from the best slot downward and returns the zero-based index of the first slot
        // where both the name and the value match. After the AddAndSort trace that inserted 150
        // into adventure level 1, a call with that name and 150 returns 2.
        for ( int i = 0 ; i < rd.Length ; i++ )
        {
            // The value is compared with exact float equality. The caller must pass the same value
            // that was stored, not a recomputed or rounded one.
            if ( rd[i].playerName == _playerName && rd[i].playerValue == _playerValue )
            {
                return i ;
            }
        }

        // No match gives rd.Length - 1, which is 4 for these boards. That is the same number a
        // match in the last slot returns.
        return ( rd.Length - 1 ) ;
    }


    public int GetHighestRankNumber(GameMode _gameMode, int _levelID, string _playerName)
    {
        // 0 means the name is not on the board. Found positions are counted from 1, unlike
        // GetRankNumber and GetRankData, which count from 0.
        int rankNumber = 0;


        string rds = _gameMode.ToString().ToLower() + "level" + _levelID.ToString();
        RankData[] rd = GetArrayFromString(rds);

        for (int i = 0; i < rd.Length; i++)
        {
            // Matches by name only, with exact, case-sensitive string equality. Because boards are
            // kept sorted best first, the first hit is that name's best entry on the board.
            if (rd[i].playerName == _playerName)
            {
                // On a default adventure board, "Sweet Cookie" in slot 0 gives 1 and "Cottina
                // Candy" in slot 4 gives 5.
                rankNumber = i +1;
                break;
            }
        }

        // Returns 0 when no slot holds the name.
        return rankNumber;
    }
    //---------------------------------------------------------------------------------------------

    public RankData GetRankData ( GameMode _gameMode , int _levelID , int _rankNumber )
    {
        // The key is built the same way as in GetRankNumber, so the same mode and level reach the
        // same board.
        string rds = _gameMode.ToString ().ToLower () + "level" + _levelID.ToString () ;
        RankData[] rd = GetArrayFromString ( rds ) ;

        // Valid rank numbers are 0 to 4, counted from 0. Anything outside that range returns null
        // instead of throwing.
        if ( _rankNumber < 0 || _rankNumber >= rd.Length ) { return null ; }

        // Returns the live slot object, not a copy. Changing it changes the board and what
        // SaveRankData writes. A later AddAndSort on the same board may overwrite its fields, so a
        // caller holding it sees the values change.
        return rd [_rankNumber] ;
    }
}
