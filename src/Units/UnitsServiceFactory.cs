
/*
 * Returns a new DummyUnitsService while FeatureSwitch.IsUnitsEnabled is false, otherwise a new
 * UnitsService.
 */
namespace Launcher.Units
{
	public class UnitsServiceFactory
	{
		public static IUnitsService Create()
		{
			if (!FeatureSwitch.IsUnitsEnabled)
			{
				return new DummyUnitsService();
			}
		    
            return new UnitsService();
		}
	}
}
