// Stand-in for the outside vehicle asset whose classes are named RCC_*, not that asset: only the
// members that the game's scripts call, written from those calls, with no physics. The host moves
// the cars and sets what their gauges read.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float speed;              // km/h
    public float engineRPM;
    public int direction = 1;        // 1 forward, -1 reverse
    public int currentGear;
    public bool changingGear, NGear;
    public float NoS = 100;
    public float fuelTank = 60, fuelTankCapacity = 60;
    public bool canControl = true, externalController;
    public bool engineRunning = true;
    // What the effects called on the car leave on it.
    public bool smokeParticles, exhaustFlame;
    public float damage;

    public void StartEngine() { engineRunning = true; }
    public void SetCanControl(bool state) { canControl = state; }
    public void PreviewSmokeParticle(bool state) { smokeParticles = state; }

    // Back on its wheels and at rest, where it stands.
    public void ResetCarAris()
    {
        transform.rotation = Quaternion.identity;
        speed = 0;
    }
}

public static class RCC
{
    public static void SetControl(RCC_CarControllerV3 car, bool state) { car.SetCanControl(state); }
    public static void SetEngine(RCC_CarControllerV3 car, bool state) { car.engineRunning = state; }
    public static void SetMobileController(RCC_Settings.MobileController controller) { RCC_Settings.Instance.mobileController = controller; }
    public static void SetUnits(RCC_Settings.Units units) { RCC_Settings.Instance.units = units; }
}

// One settings object for the whole game.
public class RCC_Settings
{
    public enum Units { KMH, MPH }
    public enum MobileController { TouchScreen, Gyro, SteeringWheel, Joystick }

    public static RCC_Settings Instance { get; } = new RCC_Settings();
    public Units units;
    public MobileController mobileController;
    public bool useAutomaticGear, dontUseAnyParticleEffects, dontUseSkidmarks;
}

public static class RCC_Customization
{
    public static void SetExhaustFlame(RCC_CarControllerV3 car, bool state) { car.exhaustFlame = state; }
    public static void Repair(RCC_CarControllerV3 car) { car.damage = 0; }
}

public class RCC_SceneManager
{
    public static RCC_SceneManager Instance { get; } = new RCC_SceneManager();
    // Set by the scene.
    public RCC_CarControllerV3 activePlayerVehicle;
}

public class RCC_AICarController : MonoBehaviour
{
    public RCC_AIWaypointsContainer waypointsContainer;
}

public class RCC_AIWaypointsContainer : MonoBehaviour { }

public class RCC_CinematicCamera : MonoBehaviour { }
