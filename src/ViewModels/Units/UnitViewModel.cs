/*
 * Holds one unit's display data: name, id, logo and icon images, website and unit page links, and
 * the set of server endpoints the unit runs. Only IsSelected raises a change notification, through
 * the base SetValue. The other properties are filled by an object initializer when UnitsViewModel
 * builds its list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Windows.Media;
using SharedResources.Mvvm;

namespace Launcher.ViewModels.Units
{
    public class UnitViewModel: ViewModel
    {
        public UnitViewModel()
        {
            // Servers starts empty so GetUnitForServer can call Contains on units built without
            // servers, such as the empty-id no-unit entry.
            this.Servers = new HashSet<IPEndPoint>();
        }

        public string UnitName
        {
            get;
            set;
        }

        public Lazy<ImageSource> Logo
        {
            get;
            set;
        }

        public string Id
        {
            get;
            set;
        }

        public ISet<IPEndPoint> Servers
        {
            get;
            set;
        }

        private bool _isSelected;

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
	            SetValue(ref _isSelected, value);
            }
        }

        public Lazy<ImageSource> Icon
        {
            get;
            set;
        }

        public ImageSource Header
        {
            get;
            set;
        }

        public string UnitPageUrl
        {
            get;
            set;
        }

        public string WebsiteUrl
        {
            get;
            set;
        }
    }
}
