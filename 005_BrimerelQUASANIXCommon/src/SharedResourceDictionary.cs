/*
 * WPF resource dictionary that loads each source URI once per process. The first dictionary set to
 * a URI loads it and is cached, and later ones merge that cached instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Brimerel.QUASANIX.Common
{
    public class SharedResourceDictionary : ResourceDictionary
    {
        public static Dictionary<Uri, ResourceDictionary> _sharedDictionaries = new Dictionary<Uri, ResourceDictionary>();
        private Uri _sourceUri;

        /// <summary>
        /// local uri from where to open the resource
        /// </summary>
        public new Uri Source
        {
            get { return _sourceUri; }
            set
            {
                _sourceUri = value;
                if (!_sharedDictionaries.ContainsKey(value))
                {
                    base.Source = value;
                    _sharedDictionaries.Add(value, this);
                }
                else
                {
                    // Base Source stays unset on these later dictionaries, so their resources come
                    // only through the merge.
                    this.MergedDictionaries.Add(_sharedDictionaries[value]);
                }
            }
        }
    }
}
