/// <summary>
/// Receives one CSV row, split into its cells, from MADUtils.CSVLoad.
/// </summary>
public delegate void AddDictionary(string[] str);
