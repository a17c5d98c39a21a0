using UnityEngine;

namespace ElneRex.RemoteData
{
    /// <summary>
    /// Holds the named remote data sets; new data from the server is stored in its set.
    /// </summary>
    public class cRemoteDataManager : MonoBehaviour
    {
        /// <summary>
        /// The FF message data set's JSON shape.
        /// </summary>
        public class cFFMessage
        {
            public string title = string.Empty;
            public string text = string.Empty;
            public string link = string.Empty;
        }

        public cRemoteData[] m_RemoteDataSets;
        public string m_FFMessageDataName = string.Empty;

        private static cRemoteDataManager ms_Instance = null;

        private void Awake()
        {
            ms_Instance = this;
        }

        public static cRemoteDataManager GetInstance()
        {
            return ms_Instance;
        }

        /// <summary>
        /// Returns null when no set has that name.
        /// </summary>
        public cRemoteData GetRemoteDataSetWithName(string name)
        {
            return System.Array.Find(m_RemoteDataSets, d => d.m_Name == name);
        }

        /// <summary>
        /// New data from the server: the set's name, a space, then its JSON.
        /// </summary>
        public void OnRemoteDataReceived(string message)
        {
            int l_nSpace = message.IndexOf(' ');
            cRemoteData l_Data = l_nSpace > 0 ? GetRemoteDataSetWithName(message.Substring(0, l_nSpace)) : null;
            if (l_Data == null)
            {
                Debug.LogWarning("Remote data - no data set for: " + message);
                return;
            }
            l_Data.Process(message.Substring(l_nSpace + 1));
        }

        /// <summary>
        /// Empty strings when there is no FF message.
        /// </summary>
        public void GetFFMessageContents(out string title, out string text, out string link)
        {
            title = text = link = string.Empty;
            cRemoteData l_Data = GetRemoteDataSetWithName(m_FFMessageDataName);
            if (l_Data == null || string.IsNullOrEmpty(l_Data.GetJsonString()))
            {
                return;
            }

            cFFMessage l_Message = JsonUtility.FromJson<cFFMessage>(l_Data.GetJsonString());
            title = l_Message.title ?? string.Empty;
            text = l_Message.text ?? string.Empty;
            link = l_Message.link ?? string.Empty;
        }
    }
}
