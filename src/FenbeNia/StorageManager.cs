/*
 * Saves and loads player data either as Base64 text in PlayerPrefs, optionally TripleDES-encrypted
 * under an MD5-hashed key, or as a BinaryFormatter file under Application.persistentDataPath. A
 * save either serializes a given object graph or, when the graph is null, reads the public static
 * properties of a type T over several frames into a name/value table. A load reverses this. With
 * isSingleton it deserializes the graph and reports only success; otherwise it writes the table's
 * values back into T's static properties. Every deserializing path uses SaveDataBinder, so only
 * types it accepts can be rebuilt. userID is appended to every key and file name, so it has to be
 * settled before any save or load.
 */
using System;
using System.IO;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;


namespace FenbeNia
{
    public class StorageManager : PrinoToSingletonGameObject<StorageManager>
    {
        /// <summary>
        /// With userID 3 this gives "SaveData_PlayerBase3".
        /// </summary>
        private string saveDataPlayerBaseKeyName { get { return keyNameBase + userID; } }
        public const string keyNameBase = "SaveData_PlayerBase";
        private string saveDataPlayerKeyName { get { return keyName + userID; } }
        public const string keyName = "SaveData_Player";
        /// <summary>
        /// The leading "/" is needed because the name is appended directly to persistentDataPath;
        /// with userID 0 the file is "/SaveData_Player0.dat".
        /// </summary>
        private string saveDataPlayerFileName { get { return MyFileName + userID + ".dat"; } }
        private const string MyFileName = "/SaveData_Player";

        /// <summary>
        /// GetSecret hashes this with MD5 to produce the TripleDES key, so changing it makes every
        /// encrypted entry written before unreadable.
        /// </summary>
        private const string inputString = "YOUR_SECRET_HERE";

        public int userID = 0;

        /// <summary>
        /// Has to match between save and load, because encrypted entries are stored under a hashed
        /// key while plain ones use the key as given.
        /// </summary>
        public bool encrpytion = false;
        /// <summary>
        /// Acted on only in Awake of a debug build, and reset to false once the files are removed.
        /// </summary>
        public bool deleteFile = false;
        public bool saving = true;
        public bool savePlayerPrefs = true;
        public bool saveBackupFile = true;

        public enum SaveData
        {
            All,
            PDataBase,
            PData,
        }

        protected override void Awake()
        {
            // The base singleton setup runs first, before any key or file is touched.
            base.Awake();
            if (Lumi.IsDebugBuild(false))
            {
                if (deleteFile)
                {
                    //삭제!
                    PlayerPrefs.DeleteKey(saveDataPlayerKeyName);
                    PlayerPrefs.DeleteKey(saveDataPlayerBaseKeyName);
                    PlayerPrefs.Save();

                    File.Delete(getDataPath() + saveDataPlayerFileName);
                    // This name is built from the base key name, so it is
                    // "/SaveData_PlayerBase{id}.dat"; SaveFile writes only the file on the line
                    // above.
                    File.Delete(getDataPath() + "/" + saveDataPlayerBaseKeyName + ".dat");
                    deleteFile = false;

                    Debug.LogWarning("[ PrinoTo F/W Log ] File deleted.");
                }
            }
            else
            {
                // Outside debug builds every key and file name uses id 0, whatever value was set
                // before Awake.
                userID = 0;
            }
        }
        private void Start()
        {
        }
    #region Save Load

        /// <summary>
        /// With a graph the data is written synchronously. With null, a coroutine snapshots T's
        /// static properties and finishes frames after this method has returned, so the catch below
        /// does not cover that write.
        /// </summary>
        private void SavePlayerPrefs<T>(object graph, string key)
        {
            {
                try
                {
                    if (graph != null)
                    {
                        MemoryStream serializationStream = SerializePlayerData(graph);
                        if (serializationStream == null)
                        {
                            Debug.LogError("stream is null.");
                            return;
                        }

                        if(encrpytion )
                        {
                            // SetString UTF-8-encodes this Base64 text, encrypts it,
                            // Base64-encodes it again, stores it under a hashed key and calls
                            // PlayerPrefs.Save itself.
                            SetString(key, Convert.ToBase64String(serializationStream.GetBuffer()), GetSecret());
                        }
                        else
                        {
                            PlayerPrefs.SetString(key, Convert.ToBase64String(serializationStream.GetBuffer()));
                            PlayerPrefs.Save();
                        }

                        serializationStream.Dispose();
                    }
                    else
                    {
                        StartCoroutine(GetPlayerProperty<T>(key));
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("데이터 저장 실패 : " + e);
                }
            }
        }

        /// <summary>
        /// Returns false on any exception, after logging it, so a missing entry, a wrong key or a
        /// type mismatch all surface as a failed load.
        /// </summary>
        private bool LoadPlayerPrefs<T>(bool isSingleton, string key)
        {
            try
            {
                string dataStr;
                if (encrpytion)
                {
                    dataStr = GetString(key, GetSecret());
                }
                else
                {
                    dataStr = PlayerPrefs.GetString(key);
                }

                MemoryStream serializationStream = new MemoryStream(Convert.FromBase64String(dataStr));

                bool result;
                if (isSingleton)
                {
                    result = DeserializePlayerData(serializationStream);
                }
                else
                {
                    result = SetPlayerProperty<T>(serializationStream);
                }

                serializationStream.Dispose();
                return result;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                // An exception with exactly this message is logged only once, by the line above;
                // every other exception also gets a second, labelled entry.
                if(e.Message != "Bad PKCS7 padding. Invalid length 0." )
                    Debug.LogError("데이터 불러오기 실패 : " + e);

                return false;
            }
        }

        /// <summary>
        /// OpenOrCreate does not truncate, so SetLength cuts off the tail left by a longer earlier
        /// save. With a null graph, an existing file is left as it was and true is still returned.
        /// A failed serialization yields null, WriteTo then throws, and the catch returns false.
        /// </summary>
        public bool SaveFile(object graph)
        {
            string path = getDataPath() + saveDataPlayerFileName;
            try
            {
                using FileStream file = File.Open(path, FileMode.OpenOrCreate);

                if (graph != null)
                {
                    MemoryStream serializationStream = SerializePlayerData(graph);
                    serializationStream.WriteTo(file);
                    file.SetLength(file.Position);
                }

                file.Close();

                return true;
            } 
            catch (Exception e)
            {
                Debug.LogError("데이터파일 저장 실패 : " + e);
                return false;
            }
        }

        /// <summary>
        /// Without isSingleton, the stream is expected to hold a PDataBase table followed by a
        /// PData table, read in that order. The first result is ignored and only the PData load
        /// decides the return value.
        /// </summary>
        public bool LoadFile(bool isSingleton)
        {
            string path = getDataPath() + saveDataPlayerFileName;
            if(File.Exists(path) == false)
            {
                Debug.LogError("[ PrinoTo F/W Log ] LoadFile() : PlayerFile not found.");
                return false;
            }


            try
            {
                System.IO.Stream serializationStream = File.Open(path, FileMode.Open);

                bool result;
                if (isSingleton)
                {
                    result = DeserializePlayerData(serializationStream);
                }
                else
                {
                    SetPlayerProperty<PDataBase>(serializationStream);
                    result = SetPlayerProperty<PData>(serializationStream);
                }

                serializationStream.Close();
                return result;
            }
            catch (Exception e)
            {
                Debug.LogError("데이터파일 불러오기 실패 : " + e);

                return false;
            }
        }

        /// <summary>
        /// The returned stream is left positioned at its end; callers use GetBuffer or WriteTo,
        /// which take the contents regardless of position. Returns null on failure.
        /// </summary>
        public static MemoryStream SerializePlayerData(object graph)
        {
            BinaryFormatter formatter = new BinaryFormatter();

            MemoryStream serializationStream = new MemoryStream();
            try
            {
                formatter.Serialize(serializationStream, graph);
            }
            catch (Exception e)
            {
                Debug.LogError("데이터 저장 실패 : " + e);
                return null;
            }

            Debug.LogWarning("[ PrinoTo F/W Log ] saved " + graph);
            return serializationStream;
        }

        /// <summary>
        /// The deserialized object is not kept; only success or failure is reported.
        /// </summary>
        private static bool DeserializePlayerData(System.IO.Stream serializationStream)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new SaveDataBinder();

            try
            {
                formatter.Deserialize(serializationStream);
            }
            catch (Exception e)
            {
                Debug.LogError("데이터 불러오기 실패 : " + e);
                return false;
            }

            Debug.LogWarning("[ PrinoTo F/W Log ] loaded.");
            return true;
        }

        /// <summary>
        /// The PlayerPrefs key is graph.ToString(), so GetSerializePData finds the entry only when
        /// given an object whose ToString returns the same text. Unlike the other writers, this
        /// does not call PlayerPrefs.Save.
        /// </summary>
        public static void SetSerializePData(object graph)
        {
            MemoryStream serializationStream = SerializePlayerData(graph);
            if (serializationStream == null)
            {
                return;
            }
            PlayerPrefs.SetString(graph.ToString(), Convert.ToBase64String(serializationStream.GetBuffer()));
        }

        /// <summary>
        /// The argument serves only as the key source; the result is a new deserialized object, or
        /// null on any failure.
        /// </summary>
        public static object GetSerializePData(object graph)
        {
            string dataStr = PlayerPrefs.GetString(graph.ToString());

            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new SaveDataBinder();
            try
            {
                graph = formatter.Deserialize(new MemoryStream(Convert.FromBase64String(dataStr)));
                Debug.LogWarning("[ PrinoTo F/W Log ] loaded " + graph);
                return graph;
            }
            catch (Exception e)
            {
                Debug.LogError("데이터 불러오기 실패 : " + e);
                return null;
            }
        }

        /// <summary>
        /// Each property is read in its own frame, so a type with five properties takes at least
        /// five frames, and values are sampled at different moments. Row i of the table holds the
        /// name and value; three properties give an object[3,2].
        /// </summary>
        IEnumerator GetPlayerProperty<T>(string key)
        {
            var time = Time.time;
            BinaryFormatter formatter = new BinaryFormatter();
            PropertyInfo[] Properties;
            Properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);

            object[,] data= new object[Properties.Length, 2];

            for (int i = 0; i < Properties.Length; i++ )
            {
                data[i, 0] = Properties[i].Name;
                data[i, 1]  = Properties[i].GetValue(null, null);
                yield return null;
            }

            // Time.time advances per frame, so this measures frames spent in the loop rather than
            // work done.
            Debug.LogWarning("[ PrinoTo F/W Log ] GetPlayerProperty<" + typeof(T) + ">() save time : " + (Time.time - time) + "sec.");

            MemoryStream serializationStream = new MemoryStream();
            try
            {
                formatter.Serialize(serializationStream, data);
            }
            catch (Exception e)
            {
                Debug.LogError("데이터 저장 실패 : " + e);
                yield break;
            }

            if (serializationStream == null)
            {
                Debug.LogError("stream is null.");
                yield break;
            }
            
            if (encrpytion )
            {
                SetString(key, Convert.ToBase64String(serializationStream.GetBuffer()), GetSecret());

                Debug.LogWarning("[ PrinoTo F/W Log ] saved " + typeof(T));
            }
            else
            {
                PlayerPrefs.SetString(key, Convert.ToBase64String(serializationStream.GetBuffer()));
                PlayerPrefs.Save();

                Debug.LogWarning("[ PrinoTo F/W Log ] saved " + typeof(T));
            }

            serializationStream.Dispose();
        }

        /// <summary>
        /// A load succeeds only when the row count equals the current property count, so adding or
        /// removing a static property on T makes older saves fail with the length error. A row is
        /// applied only when its name matches the property at the same position and that property
        /// has a public setter; other rows are skipped silently. Data that is not an object[,]
        /// becomes null, GetLength throws, and the catch returns false.
        /// </summary>
        private static bool SetPlayerProperty<T>(System.IO.Stream serializationStream)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new SaveDataBinder();

            PropertyInfo[] Properties;
            Properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            
            try
            {
                object[,] data = formatter.Deserialize(serializationStream) as object[,];

                if (data.GetLength(0) != Properties.Length)
                {
                    Debug.LogError("데이터 불러오기 실패 : length error.");
                    return false;
                }

                int count = 0;
                foreach (PropertyInfo p in Properties)
                {
                    if( p.Name == data[count, 0] as string  && p.GetSetMethod() != null)
                        p.SetValue(null, data[count, 1],  null);

                    count++;
                }
            }
            catch (Exception e)
            {
                Debug.LogError("데이터 불러오기 실패 : " + e);
                return false;
            }

            Debug.LogWarning("[ PrinoTo F/W Log ] loaded " + typeof(T));
            return true;
        }

        /// <summary>
        /// MD5 yields 16 bytes, which is a valid TripleDES key length.
        /// </summary>
        private static byte[] GetSecret()
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            return md5.ComputeHash(Encoding.UTF8.GetBytes(inputString));
        }
        private static void SetString(string _key, string _value, byte[] _secret)
        {
            //Access Denied를 피하기 위한 hashing
            MD5 md5 = MD5.Create();
            byte[] keyHash = md5.ComputeHash(Encoding.UTF8.GetBytes(_key));
            // The raw hash bytes are decoded as UTF-8 text. Invalid sequences become replacement
            // characters, but the same key always maps to the same string, and GetString depends
            // only on that.
            string hashKey = Encoding.UTF8.GetString(keyHash);

            byte[] data = Encoding.UTF8.GetBytes(_value);

            //암호화
            TripleDES des = new TripleDESCryptoServiceProvider();

            des.Key = _secret;

            des.Mode = CipherMode.ECB;

            ICryptoTransform transform = des.CreateEncryptor();

            // TransformFinalBlock applies the algorithm's default PKCS7 padding, so the output is
            // always a whole number of 8-byte blocks.
            byte[] encData = transform.TransformFinalBlock(data, 0, data.Length);

            string encDataStr = Convert.ToBase64String(encData);

            PlayerPrefs.SetString(hashKey, encDataStr);

            PlayerPrefs.Save();
        }

        /// <summary>
        /// Mirrors SetString step for step: same key hashing, same secret, same mode. Any mismatch
        /// or malformed stored text throws, which LoadPlayerPrefs catches.
        /// </summary>
        private static string GetString( string _key, byte[] _secret )
        {
            //Access Denied를 피하기 위한 hashing
            MD5 md5 = MD5.Create();
            byte[] keyHash = md5.ComputeHash(Encoding.UTF8.GetBytes(_key));
            string hashKey = Encoding.UTF8.GetString(keyHash);

            string encDataStr = PlayerPrefs.GetString(hashKey);

            byte[] encData = Convert.FromBase64String(encDataStr);

            //복호화
            TripleDES des = new TripleDESCryptoServiceProvider();

            des.Key = _secret;

            des.Mode = CipherMode.ECB;

            ICryptoTransform transform = des.CreateDecryptor();

            byte[] data = transform.TransformFinalBlock(encData, 0, encData.Length);

            string decryptedData = Encoding.UTF8.GetString(data);
            Debug.Log("GetString hashKey: " + hashKey);
            return decryptedData;
        }

        /// <summary>
        /// persistentDataPath has no trailing separator, which is why every file name above starts
        /// with "/".
        /// </summary>
        private static string getDataPath()
        {
            return Application.persistentDataPath;
        }

        /// <summary>
        /// Lets the formatter build only what the save data holds: the game's own types, primitives,
        /// strings, enums and dates, and arrays and generic collections of these.
        /// </summary>
        private sealed class SaveDataBinder : SerializationBinder
        {
            /// <summary>
            /// The type is resolved by its assembly-qualified name. An unknown or rejected type
            /// throws, which aborts Deserialize and makes the calling load return false or null.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsSaveDataType(type))
                {
                    throw new SerializationException("Not a save data type : " + typeName);
                }
                return type;
            }

            /// <summary>
            /// Arrays and generic arguments are checked recursively. List&lt;int[]&gt; passes
            /// through array to int, which is primitive, while List&lt;object&gt; fails because
            /// object matches no rule.
            /// </summary>
            private static bool IsSaveDataType(Type type)
            {
                if (type.IsArray)
                {
                    return IsSaveDataType(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    // The generic type itself has to be in System.Collections.Generic, so
                    // Nullable<int>, which is in System, is rejected even though int passes.
                    return type.Namespace == "System.Collections.Generic" && type.GetGenericArguments().All(IsSaveDataType);
                }
                // Types from this class's own assembly pass. decimal is rejected because it is not
                // a primitive.
                return type.Assembly == typeof(StorageManager).Assembly || type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime);
            }
        }
    #endregion
    }
}
