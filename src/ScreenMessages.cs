/// <summary>
/// Counter of the on-screen fight messages; reset at the start and end of every fight.
/// </summary>
public class ScreenMessages {

	public static int termCount;
}
