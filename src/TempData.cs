/*
 * Mutable static values shared across scenes; StarCheck reads storyNo and stageNo, so they must be
 * set before a rating is computed.
 */
using UnityEngine;

public static class TempData{

    public const int SELECT_MODE_STORY = 1;
    public const int SELECT_MODE_STAGE = 2;

    public static int stageSelectMode = SELECT_MODE_STORY;
    public static bool retryFlag = false;
    public static int startStageNo = 1;
    public static int storyNo = 1;
    public static int stageNo = 1;
    public static int stageCnt = 0;
    public static string currentStage = "stage1_1";
    public static int[] stageArray = {1,2,3,4,5,6};
    public static int getCollectionNo = 0;
    public static int tapCount = 0;
    public static string lastScene = string.Empty;
   
}
