/*
 * Keeps a per-GameObject store of named float and integer values. NamedFloat.Find and
 * NamedInteger.Find get or add the DataStore component and return the stored entry when its type
 * matches; otherwise they create an entry and publish it. As a result, every caller that asks for
 * the same name gets the same object. Defaults listed on the component are seeded in Awake through
 * these same Find calls.
 */
using System.Collections.Generic;
using UnityEngine;
using Lornedor;

namespace D2.Data {

    public class NamedData {
        public string name;
        public DataStore dataStore;

        public NamedData(string name) {
            this.name = name;
        }
    }

    public class NamedFloat : NamedData {

        float _value;

        public NamedFloat(string name) : base(name) {}

        public float Value {
            get { return _value; }
            set { _value = value;}
        }

        public static NamedFloat Find(string name, GameObject gameObject) {
            // A null object gets a throwaway instance, so callers always receive something to read
            // and write.
            if (gameObject == null) return new NamedFloat(name);
            DataStore store = DataStore.Find(gameObject);

            D2.Data.NamedData data = store.Retrieve(name);
            if (data != null) {
                // A name already used by another type is not replaced: the caller gets a new float
                // outside the store, and any value set on it is lost.
                if (data is NamedFloat) return (NamedFloat) data;
                return new NamedFloat(name);
            }

            // The first request for a name creates and publishes the entry; later requests return
            // this same instance.
            data = new NamedFloat(name);
            store.Publish(name, data);
            return (NamedFloat) data;
        }
    }

    public class NamedInteger : NamedData {

        int _value;

        public NamedInteger(string name) : base(name) {}

        public int Value {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Follows the same rules as NamedFloat.Find, with the type check reversed.
        /// </summary>
        public static NamedInteger Find(string name, GameObject gameObject) {
            if (gameObject == null) return new NamedInteger(name);
            DataStore store = DataStore.Find(gameObject);

            D2.Data.NamedData data = store.Retrieve(name);
            if (data != null) {
                if (data is NamedInteger) return (NamedInteger) data;
                return new NamedInteger(name);
            }

            data = new NamedInteger(name);
            store.Publish(name, data);
            return (NamedInteger) data;
        }
    }

    [AddComponentMenu("D2/Data/Data Store")]
    public class DataStore : MonoBehaviour {

        public bool debug = false;
        /// <summary>
        /// Lookup by name. dataList holds the same entries in insertion order, and Publish keeps
        /// both in step.
        /// </summary>
        Dictionary<string, NamedData> namedData = new Dictionary<string, NamedData>();

        public List<NamedData> dataList = new List<NamedData>();

        [System.Serializable]
        public class DefaultValue {
            public enum Type {Float, Integer}

            public Type type;
            public string reference;
            public float floatValue;
            public int intValue;

            public DefaultValue(DefaultValue.Type type) {
                this.type = type;
            }
        }

        public List<DefaultValue> defaults = new List<DefaultValue>();

        public bool foldout = true;

        public static DataStore Find(GameObject go) {
            DataStore store = go.GetComponent<DataStore>();
            if (store == null) store = go.AddComponent<DataStore>();
            return store;
        }

        void Awake() {
            // Example: two Float defaults named hp, with values 5 then 7, share one entry and
            // leave it at 7. A Float and an Integer both named hp leave only the first in the
            // store.
            foreach (DefaultValue value in defaults) {
                switch (value.type) {
                    case DefaultValue.Type.Integer:
                        NamedInteger.Find(value.reference, gameObject).Value = value.intValue;
                        break;
                    case DefaultValue.Type.Float:
                        NamedFloat.Find(value.reference, gameObject).Value = value.floatValue;
                        break;
                }
            }
        }

        public NamedData Retrieve(string name) {
            NamedData result;
            namedData.TryGetValue(name, out result);
            return result;
        }

        public void Publish(string name, NamedData data) {
            // Duplicate names are ignored, so the first published entry always wins.
            if (namedData.ContainsKey(name)) return;
            dataList.Add(data);
            namedData.Add(name, data);
        }
    }
}
