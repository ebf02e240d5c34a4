/// <summary>
/// The tutorial's flags: bLead while the first lead runs, bLead2 for the second, bFirstLead2 until
/// the second lead's first store visit.
/// </summary>
public class Lead {
	public static bool bLead = false;
	public static bool bLead2 = false;
	public static bool bFirstLead2 = false;
}
