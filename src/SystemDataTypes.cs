/// <summary>
/// Names five value types: string, boolean, 32-bit integer, single and double.
/// </summary>
public enum SystemDataTypes { String, Boolean, Int32, Single, Double}; 
