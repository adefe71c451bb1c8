/*
 * Show takes a RunID, and Hide takes no argument.
 */
namespace PMod.Overworld.UI
{
	internal interface OverworldUI
	{
		void Show(RunID runId);

		void Hide();
	}
}
