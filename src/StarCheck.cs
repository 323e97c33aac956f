/*
 * Turns a stage result into a star rating from one to three, using TempData.storyNo and stageNo to
 * pick the rule. Each stage is judged by tap count or by time. Fewer taps rate higher, except in
 * story 1, where only exact counts earn extra stars. A larger time value rates higher. Both inputs
 * are logged to the console before any rule runs.
 */
using UnityEngine;

public class StarCheck
{
    public StarCheck ()
    {

    }
    /// <summary>
    /// Callers pass both values, but each stage rule reads at most one of them, so the other has no
    /// effect on the result.
    /// </summary>
    public static int starNum (float time,int tap)
    {
        // For stories 1 to 3, a stage that meets neither threshold keeps this one star.
        int result = 1;
        Debug.Log ("time : " + time);
        Debug.Log ("tap : " + tap);
        if (TempData.storyNo == 1) {
            if (TempData.stageNo == 1) {
                // Only exact counts earn extra stars: seven taps give three, eight give two, and
                // six or nine fall back to one.
                if (tap == 7) {
                    result = 3;
                } else if (tap == 8) {
                    result = 2;
                }
            } else if (TempData.stageNo == 2) {
                // These limits are strict, so a time of exactly 5.5 earns two stars and exactly
                // 3.0 earns one.
                if (time > 5.5f) {
                    result = 3;
                } else if (time > 3.0f) {
                    result = 2;
                }
            } else if (TempData.stageNo == 3) {
                if (tap == 8) {
                    result = 3;
                } else if (tap == 9) {
                    result = 2;
                }
            } else if (TempData.stageNo == 4) {
                if (time > 10.0f) {
                    result = 3;
                } else if (time > 5.0f) {
                    result = 2;
                }
            }
            else {
                // Any other story 1 stage number earns three stars, whatever the inputs.
                result = 3;
            }
        }
        else if (TempData.storyNo == 2) {
            if (TempData.stageNo == 1) {
                if (time > 5f) {
                    result = 3;
                } else if (time > 2f) {
                    result = 2;
                }
            } else if (TempData.stageNo == 2) {
                if (time > 10) {
                    result = 3;
                } else if (time > 6) {
                    result = 2;
                }
            } else if (TempData.stageNo == 3) {
                // Stages 3 and 4 of story 2 share the same limits; for example, 32 taps is over 30
                // but within 34, giving two stars.
                if (tap <= 30) {
                    result = 3;
                } else if (tap <= 34) {
                    result = 2;
                }
            } else if (TempData.stageNo == 4) {
                if (tap <= 30) {
                    result = 3;
                } else if (tap <= 34) {
                    result = 2;
                }
            }
            else {
                // Here the limits are inclusive, so exactly 1 earns three stars and exactly 0.5
                // earns two.
                if (time >= 1) {
                    result = 3;
                } else if (time >= 0.5) {
                    result = 2;
                }
            }
        }
        else if (TempData.storyNo == 3) {
            if (TempData.stageNo == 1) {
                // Example: 18 taps is above 15 but within 20, so story 3 stage 1 returns two
                // stars.
                if (tap <= 15) {
                    result = 3;
                } else if (tap <= 20) {
                    result = 2;
                }
            } else if (TempData.stageNo == 2) {
                if (tap <= 7) {
                    result = 3;
                } else if (tap <= 8) {
                    result = 2;
                }
            } else if (TempData.stageNo == 3) {
                if (time >= 10) {
                    result = 3;
                } else if (time >= 5) {
                    result = 2;
                }
            } else if (TempData.stageNo == 4) {
                if (time >= 2) {
                    result = 3;
                } else if (time >= 1) {
                    result = 2;
                }
            }
            else {
                if (time >= 5) {
                    result = 3;
                } else if (time >= 2) {
                    result = 2;
                }
            }
        }
        else {
            result = 3;
            if (TempData.stageNo == 1) {
                if (time >= 3) {
                    result = 3;
                } else if (time >= 1) {
                    result = 2;
                }
            } else if (TempData.stageNo == 2) {
                if (tap <= 34) {
                    result = 3;
                } else if (tap <= 40) {
                    result = 2;
                }
            } else if (TempData.stageNo == 3) {
                if (tap <= 32) {
                    result = 3;
                } else if (tap <= 40) {
                    result = 2;
                }
            } else if (TempData.stageNo == 4) {
                if (tap <= 24) {
                    result = 3;
                } else if (tap <= 30) {
                    result = 2;
                }
            } else if (TempData.stageNo == 5) {
                // Only this branch has a stage 5 rule; stories 1 to 3 send stage 5 to their
                // catch-all branch.
                if (tap <= 15) {
                    result = 3;
                } else if (tap <= 17) {
                    result = 2;
                }
            }
            else {
                // Stage numbers outside 1 to 5, including zero and negatives, get the tightest tap
                // limits in this branch.
                if (tap <= 2) {
                    result = 3;
                } else if (tap <= 5) {
                    result = 2;
                }
            }
        }
        return result;
    }
}
