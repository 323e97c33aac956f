/*
 * Integer codes for character states; they are static but not readonly, and DEAD and CLEAR sit
 * apart from the consecutive codes 0 to 9.
 */
using UnityEngine;

public static class CharaState{

    public static int IDLE = 0;
    public static int WALK = 1;
    public static int DAMAGE = 2;
    public static int SHOOT = 3;
    public static int JUMP = 4;
    public static int SIT = 5;
    public static int CRAWLING = 6;
    public static int WORK = 7;
    public static int CLIMB = 8;
    public static int HANG = 9;

    public static int DEAD = 99;
    public static int CLEAR = 100;

}
