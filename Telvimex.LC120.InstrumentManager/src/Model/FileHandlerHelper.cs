namespace Telvimex.LC120.InstrumentManager.Model
{
	using Telvimex.LC120.InstrumentManager.Model.Interfaces;
	using Telvimex.LC120.InstrumentManager.Properties;

	/// <summary>
	/// FileHandler helper class.
	/// </summary>
	public static class FileHandlerHelper
	{
		/// <summary>
		/// Gets the file name with a valid extension.
		/// </summary>
		/// <param name="experimentFile">experiment file to extract information from</param>
		/// <param name="instrumentSoftwareVersion">current instrument software version</param>
		/// <returns>the file name with the extension corresponding to the current status of the file</returns>
		public static string GetFileNameWithValidExtension(IExperimentFile experimentFile, string instrumentSoftwareVersion)
		{
			string tempFileName = string.Empty;
			if (experimentFile != null)
			{
				tempFileName = experimentFile.Name;

				switch (experimentFile.Status)
				{
					case ExperimentStatus.Undefined:
						tempFileName += Properties.Settings.Default.UnProcessedFileExtension;
						break;
					case ExperimentStatus.Unprocessed:
						tempFileName += Properties.Settings.Default.UnProcessedFileExtension;
						break;
					default:
						tempFileName += Properties.Settings.Default.ProcessedFileExtension;
						break;
				}
			}

			return tempFileName;
		}
	}
}
