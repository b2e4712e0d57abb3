/// <summary>
/// How an option value is read: as a time, a percentage or a plain value.
/// </summary>
public enum OptionValueType
{
	Time,
	Percentage,
	Value
}
