// Stand-in for the car controller's settings asset (not rebuilt): the two steering flags that
// setting.cs sets.
public class RCC_Settings
{
	public static RCC_Settings Instance = new RCC_Settings();

	public bool useAccelerometerForSteering;
	public bool useSteeringWheelForSteering;
}
