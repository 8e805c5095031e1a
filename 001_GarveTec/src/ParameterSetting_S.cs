/// <summary>
/// Holds only private fields, with no methods: type and display strings, an options array that
/// starts empty, a check flag and tag, and min/max flags with int and float limits.
/// </summary>
public class ParameterSetting_S
{
	private string strtype;

	private bool initCheck;

	private string strShow;

	private string[] strOptions = new string[0];

	private string iniOption;

	private int checkTag;

	private bool boolMin;

	private bool boolMax;

	private int intMin;

	private int intMax;

	private float floatMin;

	private float floatMax;
}
