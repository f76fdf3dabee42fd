/// <summary>
/// An empty public class that declares no fields, properties or methods.
/// </summary>
public class clsPropertiesFunction
{
}
