/*
 * Holds a dependency count and a has-dependencies flag as change-notifying properties, each read
 * and written through the ViewModel base's GetValue and SetValue. Nothing links the two values, so
 * callers set both.
 */
using System.Windows;
using System.Windows.Controls;
using Launcher.ViewModels;
using log4net;
using SharedResources;
using SharedResources.Mvvm;

namespace Launcher.Extensions.ViewModels
{
    public class DependencyStatusViewModel: ViewModel
    {
		private readonly NotifyingProperty<int> NumberOfDependenciesProperty = N.Create<int>("NumberOfDependencies");
		public int NumberOfDependencies { get { return GetValue<int>(NumberOfDependenciesProperty); } set { SetValue<int>(NumberOfDependenciesProperty, value); } }

		private readonly NotifyingProperty<bool> HasDependenciesProperty = N.Create<bool>("HasDependencies");
		public bool HasDependencies { get { return GetValue<bool>(HasDependenciesProperty); } set { SetValue<bool>(HasDependenciesProperty, value); } }

		#region class
		protected bool Equals(DependencyStatusViewModel other)
		{
			// Compares the NotifyingProperty descriptor fields, not the values read through them,
			// so the result depends on how NotifyingProperty defines equality.
			return Equals(NumberOfDependenciesProperty, other.NumberOfDependenciesProperty) && Equals(HasDependenciesProperty, other.HasDependenciesProperty);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// An exact type match is needed, so an instance of a subclass never equals a base
			// instance.
			if (obj.GetType() != GetType()) return false;
			return Equals((DependencyStatusViewModel) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Multiplying by 397 before the XOR keeps swapped hashes apart, and unchecked lets
				// overflow wrap instead of throwing.
				return ((NumberOfDependenciesProperty != null ? NumberOfDependenciesProperty.GetHashCode() : 0)*397) ^ (HasDependenciesProperty != null ? HasDependenciesProperty.GetHashCode() : 0);
			}
		}
		#endregion
    }
}
