using System.ComponentModel;
using Launcher.ViewModels.Parameters;

namespace Launcher.ViewModels
{
	/// <summary>
	/// Value adapter that always returns the value it was created with
	/// </summary>
	internal class ConstantValueAdapter<T>: IValueAdapter<T>
	{
		private T _value;

		public ConstantValueAdapter(T value)
		{
			_value = value;
		}

		
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// PropertyName is never assigned here, so it stays null; PropertyChanged is never raised
		/// because the value cannot change.
		/// </summary>
		public string PropertyName
		{
			get; 
			private set;
		}

		public T Value
		{
			get
			{
				return _value;
			}
			//NOTE: Setting this property has no effect
			set
			{
				
			}
		}
	}
}
