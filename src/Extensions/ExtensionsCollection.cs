/*
 * A serializable list of extension entries that also carries a notification switch.
 * SuppressNotifications and ResumeNotifications flip a private flag, and
 * TemporarySuppressNotifications wraps that pair in a disposable so a using block restores it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{

    [CollectionDataContract]
    public class ExtensionsCollection : List<ExtensionInfo>, IExtensionsCollection
    {
        public bool IsItemPropertyChangeNotificationSuppressed { get; set; }


        private bool _enabled = true;

        public ExtensionsCollection()
        {
        }

        public ExtensionsCollection(IEnumerable<ExtensionInfo> extensions) : base(extensions)
        {
        }


        /// <summary>
        /// Copies the list through ToList and then ToArray, so callers get an array that later adds
        /// and removes on the collection do not affect.
        /// </summary>
        public ExtensionInfo[] ToSyncArray()
        {
            return this.ToList().ToArray();
        }

        public IDisposable TemporarySuppressNotifications()
        {
            return new D(this);
        }

        public void SuppressNotifications()
        {
            _enabled = false;
        }

        public void ResumeNotifications()
        {
            _enabled = true;
        }

        /// <summary>
        /// Suppresses on construction and resumes on Dispose. Nested scopes are not counted, so an
        /// inner Dispose turns the flag back on while an outer scope is still open.
        /// </summary>
        public class D : IDisposable
        {
            private readonly ExtensionsCollection _c;

            public D(ExtensionsCollection c)
            {
                _c = c;
                _c.SuppressNotifications();
            }

            public void Dispose()
            {
                _c.ResumeNotifications();
            }
        }
    }
}
