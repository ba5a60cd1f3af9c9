public interface IJSONDataLoader
{
    #region function

    /// <summary>
    /// Returns the parsed JSON for the file at path and filename.
    /// </summary>
    JSONObject LoadJSON(string path, string filename);

    #endregion
} // end interface IJSONDataLoader
