/*
 * Four import callbacks; three take a RunID, and PbImportValueChange takes StringEventData.
 */
namespace PMod.Overworld.UI
{
	internal interface ImportPbUI
	{
		void StartPbImport(RunID runId);

		void PbImportValueChange(StringEventData value);

		void CancelPbImport(RunID runId);

		void ConfirmPbImport(RunID runId);
	}
}
