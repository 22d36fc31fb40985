/*
 * Holds bindable state for one platform entry: whether it contains game extensions, whether 32-bit
 * and 64-bit are supported and in order, a tooltip, and the names of corrupted libraries. Each
 * setter goes through the base SetValue with a property expression, so bound views learn of
 * changes.
 */
using System.Collections.ObjectModel;
using SharedResources.Mvvm;

namespace Launcher.Extensions.ViewModels {
  public class PlatformViewModel : ViewModel {
    #region Fields
    
    private bool _containsGameExtensions;
    private bool _is32BitSupported;
    private bool _is32BitOk;
    private bool _is64BitSupported;
    private bool _is64BitOk;
    private string _toolTip;

    #endregion // Fields

    #region Properties

    public bool ContainsGameExtensions {
      get { return _containsGameExtensions; }
      set { SetValue(ref _containsGameExtensions, value, () => ContainsGameExtensions); }
    }

    public bool Is32BitSupported {
      get { return _is32BitSupported; }
      set { SetValue(ref _is32BitSupported, value, () => Is32BitSupported); }
    }

    public bool Is32BitOk {
      get { return _is32BitOk; }
      set { SetValue(ref _is32BitOk, value, () => Is32BitOk); }
    }

    public bool Is64BitSupported {
      get { return _is64BitSupported; }
      set { SetValue(ref _is64BitSupported, value, () => Is64BitSupported); }
    }

    public bool Is64BitOk {
      get { return _is64BitOk; }
      set { SetValue(ref _is64BitOk, value, () => Is64BitOk); }
    }

    public string ToolTip {
      get { return _toolTip; }
      set { SetValue(ref _toolTip, value, () => ToolTip); }
    }

    /// <summary>
    /// The private setter lets callers change the contents but never swap the collection views are
    /// bound to; the constructor creates it once, so it is never null.
    /// </summary>
    public ObservableCollection<string> CorruptedLibraries { get; private set; }

    #endregion // Properties

    public PlatformViewModel() {
      CorruptedLibraries = new ObservableCollection<string>();
    }
  }
}
