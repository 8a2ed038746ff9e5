/*
 * Singleton that holds the active power-up and the broomstick values. UseBroomStick only sets
 * currentPower to Broomstick.
 */
using UnityEngine;

public class PowerManager : Singleton<PowerManager>
{
    public enum PowerUps
    {
        None = 0,
        Broomstick = 1,
        DodgeSnake = 2,
        WishDice = 3,

    }
    public int broomLimit;
    public PowerUps currentPower;
    internal int targetBroomStair;
    
    void Update()
	{
	
	}

    public void UseBroomStick()
    {
        currentPower = PowerUps.Broomstick;
    }


    
}
