namespace ElneRex.RemoteData
{
    /// <summary>
    /// One named JSON data set, as the server last sent it.
    /// </summary>
    [System.Serializable]
    public class cRemoteData
    {
        public string m_Name = string.Empty;
        public string m_JsonString = string.Empty;

        /// <summary>
        /// Raised with the data set and its name each time new data for a set is stored.
        /// </summary>
        public static event System.Action<cRemoteData, string> OnRemoteDataProcessed;

        public string GetJsonString()
        {
            return m_JsonString;
        }

        public void Process(string jsonString)
        {
            m_JsonString = jsonString;
            OnRemoteDataProcessed?.Invoke(this, m_Name);
        }
    }
}
