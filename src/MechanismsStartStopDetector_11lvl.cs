/*
 * Switches level mechanisms as four zones are entered. The first unfreezes gas wall 1 and stops
 * conveyor 1, and the second swaps which gas wall is frozen. The third freezes wall 2 and stops
 * conveyor 2, and the fourth stops conveyor 3. Conveyer.Stop leaves an already idle conveyor
 * unchanged.
 */
using UnityEngine;

public class MechanismsStartStopDetector_11lvl : MonoBehaviour
{
    public PlayerUpOnDetector detector1;
    public PlayerUpOnDetector detector2;
    public PlayerUpOnDetector detector3;
    public PlayerUpOnDetector detector4;

    public GasWall gasWall1;
    public GasWall gasWall2;

    public Conveyer conveyer1;
    public Conveyer conveyer2;
    public Conveyer conveyer3;

    // Use this for initialization
    void Start()
    {
        detector1.OnEnter += () => { gasWall1.isFreeze = false; conveyer1.Stop(); };
        detector2.OnEnter += () => { gasWall1.isFreeze = true; gasWall2.isFreeze = false; };
        detector3.OnEnter += () => { gasWall2.isFreeze = true; conveyer2.Stop(); };
        detector4.OnEnter += () => { conveyer3.Stop(); };
    }
}
