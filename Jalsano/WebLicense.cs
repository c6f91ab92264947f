// The licence of the web application. No licence file ships with this repository and none is
// made here: a new WebLicense grants nothing, and a feature is granted only where code sets it.
using System.Collections.Generic;

namespace Jalsano
{
    /// <summary>
    /// Features the licence grants, by financial year
    /// </summary>
    public class WebLicense
    {
        #region Types

        /// <summary>
        /// Features a page may ask the licence for
        /// </summary>
        public enum Access
        {
            AAUTHENTICATION,
            ATDSDDCTR,
            AXPENPRN,
            O14FORM15GHANDACK,
            O14PRNMODULE,
            OTAY1516,
            OTCS15GH17,
            OTCS15GH18
        }

        /// <summary>
        /// Entries by key; a key never set answers a new, empty value (false for a feature)
        /// </summary>
        public class Table<TKey, TValue> where TValue : new()
        {
            private readonly Dictionary<TKey, TValue> items = new Dictionary<TKey, TValue>();

            public TValue this[TKey key]
            {
                get
                {
                    TValue value;
                    if (!items.TryGetValue(key, out value))
                    {
                        value = new TValue();
                        items[key] = value;
                    }
                    return value;
                }
                set
                {
                    items[key] = value;
                }
            }
        }

        /// <summary>
        /// Features granted for one financial year
        /// </summary>
        public class Feature
        {
            private readonly Table<Access, bool> accessControls = new Table<Access, bool>();

            public Table<Access, bool> AccessControls
            {
                get { return accessControls; }
            }
        }

        #endregion

        #region Properties

        private readonly Table<int, Feature> features = new Table<int, Feature>();

        /// <summary>
        /// Features by financial year
        /// </summary>
        public Table<int, Feature> Features
        {
            get { return features; }
        }

        #endregion
    }
}
