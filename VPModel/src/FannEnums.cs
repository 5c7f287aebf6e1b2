namespace VPModel
{
	/// <summary>
	/// The FANN library's training algorithms (fann_train_enum), by the values FANN gives them; Lesson stores one as an int.
	/// </summary>
	public enum TrainingAlgorithms
	{
		FANN_TRAIN_INCREMENTAL,
		FANN_TRAIN_BATCH,
		FANN_TRAIN_RPROP,
		FANN_TRAIN_QUICKPROP
	}

	/// <summary>
	/// The FANN library's error functions (fann_errorfunc_enum), by the values FANN gives them.
	/// </summary>
	public enum ErrorFunctions
	{
		FANN_ERRORFUNC_LINEAR,
		FANN_ERRORFUNC_TANH
	}
}
