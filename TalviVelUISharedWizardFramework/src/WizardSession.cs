/*
 * Two implementations of IWizardSession keep key/value data that wizard steps share.
 * PersistentWizardSession is obtained only through LoadSession, which binary-deserializes it from
 * a per-application file under the common application data folder, or starts a fresh one when no
 * file exists. Each persisted SetUserData call and each LastStep assignment rewrites that whole
 * file. Values stored with persistData false, and the cached file name, are marked NonSerialized,
 * so they live only in memory and are lazily recreated after a load. WizardSession keeps
 * everything in memory and refuses persisted data.
 */
namespace TalviVel.UI.Shared.WizardFramework
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Collections.Generic;
    using TalviVel.UI.Shared.Logging;

    /// <summary>
    /// Serializable is required because SaveSession hands the whole instance to BinaryFormatter,
    /// including lastStep, productName, isNewSessionFile and the persisted dictionary.
    /// </summary>
    [Serializable()]
    public class PersistentWizardSession : IWizardSession
    {
        /// <summary>
        /// This variable will not be serialized
        /// </summary>
        [NonSerialized]
        private string sessionFileName;

        /// <summary>
        /// Serialized with the rest, so a saved file holds the constructor's true; LoadSession
        /// overwrites it with false after reading.
        /// </summary>
        private bool isNewSessionFile;
        private string productName;
        private string lastStep;
        /// <summary>
        /// Backing field for PersistedUserData. It can be null after Clear, or in a file saved when
        /// only LastStep was ever set, and the property getter replaces null with an empty
        /// dictionary.
        /// </summary>
        private Dictionary<string, object> _persistedUserData;

        /// <summary>
        /// This variable will not be serialized
        /// </summary>
        [NonSerialized]
        private Dictionary<string, object> _nonPersistedUserData;

        /// <summary>
        /// Class Constructor
        /// </summary>
        private PersistentWizardSession()
        {
            // Private construction leaves LoadSession as the only way in. BinaryFormatter does not
            // run this constructor on deserialization, which is why LoadSession sets the flag
            // itself.
            this.isNewSessionFile = true;
        }

        /// <summary>
        /// Initializes all the non-persistable varaibles in the class.
        /// </summary>
        private void ClearNonPersistableData()
        {
            // Replacing the dictionary discards every value stored with persistData false.
            this.NonPersistedUserData = new Dictionary<string, object>();
        }

        /// <summary>
        /// saves the current session to the session file.
        /// </summary>
        private void SaveSession()
        {
            // Any failure, including an unwritable folder, is rethrown as a plain Exception whose
            // message prefixes the original one and keeps it as InnerException.
            try
            {
                // The folder chain is created on the first save, since File.Open does not create
                // missing directories.
                if (Directory.Exists(System.IO.Path.GetDirectoryName(this.SessionFileName)) == false)
                    Directory.CreateDirectory(System.IO.Path.GetDirectoryName(this.SessionFileName));

                // FileMode.Create truncates an existing file, so each save replaces the whole
                // previous session rather than appending to it.
                using (Stream streamWrite = File.Open(this.SessionFileName, FileMode.Create))
                {
                    BinaryFormatter binaryWrite = new BinaryFormatter();
                    // The NonSerialized fields, the file name and the non-persisted data, are left
                    // out of the stream.
                    binaryWrite.Serialize(streamWrite, this);
                    streamWrite.Close();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception was raised while saving SessionFile in WizardSession Class. " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Loads the class from the session file.
        /// </summary>
        public static IWizardSession LoadSession()
        {
            // With no file, a new session is returned with IsNewSessionFile true, and nothing is
            // written until the first save.
            if (File.Exists(GetSessionFile()) == false)
                return new PersistentWizardSession();

            try
            {
                using (Stream streamRead = File.Open(GetSessionFile(), FileMode.Open))
                {
                    BinaryFormatter binaryRead = new BinaryFormatter();
                    // Installing the binder before Deserialize means each type named in the stream
                    // is checked by SessionBinder, and any refused type aborts the load.
                    binaryRead.Binder = new SessionBinder();
                    PersistentWizardSession wizardSession = (PersistentWizardSession) binaryRead.Deserialize(streamRead);
                    streamRead.Close();
                    wizardSession.isNewSessionFile = false;
                    return wizardSession;
                }
            }
            catch (Exception ex)
            {
                // A binder refusal surfaces here, wrapped like a save failure, with the
                // SerializationException as InnerException.
                throw new Exception("Exception was raised while loading SessionFile in WizardSession Class. " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Lets the session file, which other users of the machine can write, bring back only the
        /// session, its dictionary and primitive values; any other type is refused.
        /// </summary>
        private sealed class SessionBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The formatter passes the assembly and type names separately; joining them gives
                // an assembly-qualified name. A name that cannot be resolved yields null and is
                // refused like a disallowed type.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException("Type not allowed in a wizard session: " + typeName);
                return type;
            }

            /// <summary>
            /// The check recurses through array element types and generic arguments. For example,
            /// Dictionary&lt;string, object&gt; passes because its definition is
            /// Dictionary&lt;,&gt; and both string and object pass, and int[] passes through its
            /// element type. List&lt;int&gt; and DateTime, which is not a primitive, are refused,
            /// so such values can be stored but make the next load throw.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsGenericType)
                {
                    Type definition = type.GetGenericTypeDefinition();
                    // The comparer's generic definition is listed because a serialized Dictionary
                    // also records its equality comparer; KeyValuePair and arrays cover the entry
                    // array it writes.
                    return (definition == typeof(Dictionary<,>) || definition == typeof(KeyValuePair<,>) || definition == EqualityComparer<string>.Default.GetType().GetGenericTypeDefinition())
                        && Array.TrueForAll(type.GetGenericArguments(), IsAllowed);
                }
                // IsPrimitive covers bool, char, the integer types, IntPtr, UIntPtr, float and
                // double, but not decimal, enums or other structs.
                return type == typeof(PersistentWizardSession) || type == typeof(object) || type == typeof(string) || type.IsPrimitive;
            }
        }

        /// <summary>
        /// deletes the session file, so next time the session will have all the default values.
        /// </summary>
        public void Clear()
        {
            //make sure the session file had been already created.
            if (File.Exists(this.SessionFileName))
                File.Delete(this.SessionFileName);
            
            // Setting null drops the in-memory values, and the lazy getter later hands out a fresh
            // empty dictionary. NonPersistedUserData and LastStep are not touched, and nothing is
            // saved, so the file stays absent until the next persisted write.
            this.PersistedUserData = null;
        }


        /// <summary>
        /// Persisted values win over non-persisted ones with the same key. A missing key gives
        /// default(T), e.g. 0 for int or null for a reference type. A value of another type throws
        /// InvalidCastException; unboxing needs the exact type, so a boxed int read as long throws
        /// as well.
        /// </summary>
        public T GetUserData<T>(string key)
        {
            T result = default(T);

            if (this.PersistedUserData.ContainsKey(key))
            {
                result = (T)this.PersistedUserData[key];
            }
            else if (this.NonPersistedUserData.ContainsKey(key))
            {
                result = (T)this.NonPersistedUserData[key];
            }
            return result;
        }

        /// <summary>
        /// The collection where all persistable objects are stored.
        /// </summary>
        private Dictionary<string, object> PersistedUserData
        {
            get
            {
                if (this._persistedUserData == null)
                {
                    this._persistedUserData = new Dictionary<string, object>();
                }
                return this._persistedUserData;
            }
            set
            {
                this._persistedUserData = value;
            }
        }


        /// <summary>
        /// The collection where all non-persistable objects are stored.
        /// </summary>
        private Dictionary<string, object> NonPersistedUserData
        {
            get
            {
                if (this._nonPersistedUserData == null)
                {
                    this._nonPersistedUserData = new Dictionary<string, object>();
                }
                return this._nonPersistedUserData;
            }
            set
            {
                this._nonPersistedUserData = value;
            }
        }

        /// <summary>
        /// Direct accessor to the full set of persistent data.
        /// </summary>
        public Dictionary<string, object> SerializeData
        {
            // Unlike PersistedUserData, this returns the raw field, so it can be null, and
            // assigning it does not save the file.
            get
            {
                return _persistedUserData;
            }
            set
            {
                _persistedUserData = value;
            }
        }


        public void SetUserData(string key, object obj)
        {
            this.SetUserData(key, obj, true);
        }

        /// <summary>
        /// With persistData true the value is stored and the whole session file is rewritten at
        /// once; with false it lives only in this instance. One key can exist in both dictionaries,
        /// and GetUserData then returns the persisted one.
        /// </summary>
        public void SetUserData(string key, object obj, bool persistData)
        {
            if (persistData)
            {
                LogManager.Logger.Trace(String.Format("Wizard Session - Storing persisted user data with key {0}.", key));
                this.PersistedUserData[key] = obj;
                this.SaveSession();
            }
            else
            {
                LogManager.Logger.Trace(String.Format("Wizard Session - Storing non-persisted user data with key {0}.", key));
                this.NonPersistedUserData[key] = obj;
            }
        }





        public string LastStep
        {
            get { return this.lastStep; }
            set
            {
                this.lastStep = value;
                // Every assignment writes the session file, even when the value is unchanged.
                this.SaveSession();
            }
        }

        public string SessionFileName
        {
            get
            {
                // The name is cached on first read. Because the field is NonSerialized, it is null
                // again after a load and is recomputed then.
                if (sessionFileName == null)
                    sessionFileName = GetSessionFile();
                
                return sessionFileName;
            }
        }

        /// <summary>
        /// The path is built from the entry assembly's name, falling back to the executing assembly
        /// when there is no entry assembly. Example: an entry assembly named Setup gives
        /// CommonApplicationData\TalviVel\Wizards\Setup.bin, so every persistent session in that
        /// process uses the same file.
        /// </summary>
        static private string GetSessionFile()
        {
            try
            {
                Assembly asm = Assembly.GetEntryAssembly();
                if (asm == null)
                    asm = Assembly.GetExecutingAssembly();

                string commonAppdata = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                string sessionPath = @"TalviVel\Wizards\" + asm.GetName().Name + ".bin";

                return Path.Combine(commonAppdata, sessionPath);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception was raised while getting SessionFile in WizardSession Class. " + ex.Message, ex);
            }
        }

        public bool IsNewSessionFile
        {
            get { return this.isNewSessionFile; }
        }

        public string ProductName
        {
            get
            {
                // The name comes from the entry assembly's AssemblyProductAttribute, and a fixed
                // fallback is used only when there is no entry assembly. If the attribute is
                // absent, the property returns null and repeats the lookup on each read. Since
                // productName is serialized, a name computed before a save is stored and reused
                // after loading.
                if (this.productName == null)
                {
                    Assembly asm = Assembly.GetEntryAssembly();

                    if (asm != null)
                    {
                        object[] attrs = asm.GetCustomAttributes(typeof(AssemblyProductAttribute), false);

                        if (attrs != null && attrs.Length > 0)
                        {
                            this.productName = ((AssemblyProductAttribute)attrs[0]).Product;
                        }
                    }
                    else
                    {
                        this.productName = "lanviro Wizard";
                    }
                }

                return this.productName;
            }
        }
    }

    /// <summary>
    /// A memory-only session with the same user-data API: nothing is written, persisted data is
    /// refused, and the file-related members return fixed values.
    /// </summary>
    public class WizardSession : IWizardSession
    {
        private string productName;
        private string lastStep;

        private Dictionary<string, object> _nonPersistedUserData;

        public WizardSession()
        {
        }

        public void Clear()
        {
            // All stored values are dropped, but LastStep keeps its value.
            this._nonPersistedUserData = null;
        }


        public T GetUserData<T>(string key)
        {
            // A missing key gives default(T).
            T result = default(T);

            if (this.NonPersistedUserData.ContainsKey(key))
            {
                result = (T)this.NonPersistedUserData[key];
            }
            return result;
        }

        /// <summary>
        /// The collection where all non-persistable objects are stored.
        /// </summary>
        private Dictionary<string, object> NonPersistedUserData
        {
            get
            {
                if (this._nonPersistedUserData == null)
                {
                    this._nonPersistedUserData = new Dictionary<string, object>();
                }
                return this._nonPersistedUserData;
            }
            set
            {
                this._nonPersistedUserData = value;
            }
        }

        public void SetUserData(string key, object obj)
        {
            // Defaults to non-persisted, whereas PersistentWizardSession's two-argument overload
            // persists, so the same call behaves differently depending on which session is in use.
            this.SetUserData(key, obj, false);
        }

        public void SetUserData(string key, object obj, bool persistData)
        {
            if (persistData)
            {
                // Any caller passing true gets NotSupportedException from this class.
                throw new NotSupportedException();
            }
            else
            {
                LogManager.Logger.Trace(String.Format("Wizard Session - Storing non-persisted user data with key {0}.", key));
                this.NonPersistedUserData[key] = obj;
            }
        }


        public string LastStep
        {
            get { return lastStep; }
            set
            {
                this.lastStep = value;
            }
        }
        
        public string ProductName
        {
            get
            {
                if (this.productName == null)
                {
                    Assembly asm = Assembly.GetEntryAssembly();

                    if (asm != null)
                    {
                        object[] attrs = asm.GetCustomAttributes(typeof(AssemblyProductAttribute), false);

                        if (attrs != null && attrs.Length > 0)
                        {
                            this.productName = ((AssemblyProductAttribute)attrs[0]).Product;
                        }
                    }
                    else
                    {
                        this.productName = "lanviro Wizard";
                    }
                }
                return this.productName;
            }
        }

        public bool IsNewSessionFile
        {
            get
            {
                // There is never a file, so every instance reports itself as new.
                return true;
            }
        }


        public string SessionFileName
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
