/*
 * One method that receives a section's body as an array of lines.
 */
namespace PMod.Save
{
	public interface LegacySaveSectionManager
	{
		void LegacyParseSectionBody(string[] bodyLines);
	}
}
