/*
 * Stores the settings and results of one network training run: the date windows, epoch limits,
 * layer sizes, training algorithm and error measures. It also has static helpers that turn numeric
 * codes into short labels for display. The constructor places the data windows relative to today.
 * Clone and Copy duplicate every Lesson field, and DecimalToPrecent is shaped to plug into a
 * WinForms binding conversion event.
 */
namespace VPModel
{
	using System;
	using System.Windows.Forms;
	using System.Data.Linq;
	using System.Xml.Serialization;

	public class Lesson : SystemEntity
	{
		private long fannMarketId;
		private long providerId;
		private ELessonType lessonType = ELessonType.TRAIN;
		private DateTime deliveryDate;
		private EOptInput configOptInputs = EOptInput.NONE;
		private int configTrainRuns;
		private DateTime configDataTrain;
		private DateTime configDataOOS;
		private DateTime configDataEnd;
		private int configMinEpoch = 50;
		private int configMaxEpoch = 1000;
		private DateTime startTime;
		private DateTime endTime;
		private double accuracy;
		private double error;
		private double rse;
		private int numInputs;
		private int neurons1 = 2;
		private int neurons2;
		private DateTime dataTrain;
		private int trainAlg = 2;
		private int epochs;
		private string details = string.Empty;
	
		/// <summary>
		/// Sets the end date to midnight today, the training start 90 months earlier and the
		/// out-of-sample start 6 months earlier. The windows therefore depend on the day the object
		/// is created. AddMonths clamps the day to the length of the target month, so an end on the
		/// 31st can move back to the 30th or earlier.
		/// </summary>
		public Lesson()
		{
			configDataEnd = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
			configDataTrain = configDataEnd.AddMonths(-90);
			configDataOOS = configDataEnd.AddMonths(-6);
		}
    	
		public override Entity New()
		{
			return new Lesson();
		}
		/// <summary>
		/// These two fixed bounds are exposed only through read-only properties.
		/// </summary>
		static readonly int minOffset = -20;
		static readonly int maxOffset = 4;
		public static int MinOffset
		{
			get { return minOffset; }
		}
		public static int MaxOffset
		{
			get { return maxOffset; }
		}
		/// <summary>
		/// Overrides only the getter. The shown name is the layer-size text from Neurons.
		/// </summary>
		public override string Name
		{
			get { return Neurons; }
		}

        public long FannMarketId
        {
            get { return this.fannMarketId; }
            set { this.fannMarketId = value; }
        }
        public long ProviderId
        {
            get { return this.providerId; }
            set { this.providerId = value; }
        }
        public ELessonType LessonType
        {
            get { return this.lessonType; }
            set { this.lessonType = value; }
        }
        public DateTime DeliveryDate
        {
            get { return this.deliveryDate; }
            set { this.deliveryDate = value; }
        }
        public EOptInput ConfigOptInputs
        {
            get { return this.configOptInputs; }
            set { this.configOptInputs = value; }
        }
        public int ConfigTrainRuns
        {
            get { return this.configTrainRuns; }
            set { this.configTrainRuns = value; }
        }
        public DateTime ConfigDataTrain
        {
            get { return this.configDataTrain; }
            set { this.configDataTrain = value; }
        }
        public DateTime ConfigDataOOS
        {
            get { return this.configDataOOS; }
            set { this.configDataOOS = value; }
        }
        public DateTime ConfigDataEnd
        {
            get { return this.configDataEnd; }
            set { this.configDataEnd = value; }
        }
        public int ConfigMinEpoch
        {
            get { return this.configMinEpoch; }
            set { this.configMinEpoch = value; }
        }
        public int ConfigMaxEpoch
        {
            get { return this.configMaxEpoch; }
            set { this.configMaxEpoch = value; }
        }
        public DateTime StartTime
        {
            get { return this.startTime; }
            set { this.startTime = value; }
        }
        public DateTime EndTime
        {
            get { return this.endTime; }
            set { this.endTime = value; }
        }
        public double Accuracy
        {
            get { return this.accuracy; }
            set { this.accuracy = value; }
        }
        public double Error
        {
            get { return this.error; }
            set { this.error = value; }
        }
        public double Rse
        {
            get { return this.rse; }
            set { this.rse = value; }
        }
        public int NumInputs
        {
            get { return this.numInputs; }
            set { this.numInputs = value; }
        }
        public int Neurons1
        {
            get { return this.neurons1; }
            set { this.neurons1 = value; }
        }
        public int Neurons2
        {
            get { return this.neurons2; }
            set { this.neurons2 = value; }
        }
        public string Neurons
        {
        	// The placeholders are swapped, so neurons2 comes first. The defaults neurons1 = 2 and
        	// neurons2 = 0 give "0x2".
        	get { return string.Format("{1}x{0}", neurons1, neurons2); }
        }
        public DateTime DataTrain
        {
            get { return this.dataTrain; }
            set { this.dataTrain = value; }
        }
		/// <summary>
		/// Uses dataTrain, not configDataTrain. While dataTrain is unset its year is 1, so the
		/// result is "1".
		/// </summary>
		public string Year
		{
			get { return dataTrain.Year.ToString(); }
		}
        public int TrainAlg
        {
            get { return this.trainAlg; }
            set { this.trainAlg = value; }
        }
		/// <summary>
		/// The text comes from GetTrainAlgDesc. Codes that are not listed there show as "Unknown".
		/// </summary>
		public string TrainAlgDesc
		{
			get { return GetTrainAlgDesc(trainAlg); }
		}
        public int Epochs
        {
            get { return this.epochs; }
            set { this.epochs = value; }
        }
        public string Details
        {
            get { return this.details; }
            set { this.details = value; }
        }
	
		/// <summary>
		/// Every Lesson field is a value type or a string, so the copy does not share mutable state
		/// through these fields.
		/// </summary>
		public Lesson Clone()
		{
			return MemberwiseClone() as Lesson;
		}

		/// <summary>
		/// Copies the id and all Lesson fields. dest ends up as the same entity with the same
		/// configuration and results.
		/// </summary>
		public static void Copy(Lesson source, Lesson dest)
		{
			dest.id = source.id;
			dest.fannMarketId = source.fannMarketId;
			dest.providerId = source.providerId;
			dest.lessonType = source.lessonType;
			dest.deliveryDate = source.deliveryDate;
			dest.configOptInputs = source.configOptInputs;
			dest.configTrainRuns = source.configTrainRuns;
			dest.configDataTrain = source.configDataTrain;
			dest.configDataOOS = source.configDataOOS;
			dest.configDataEnd = source.configDataEnd;
			dest.configMinEpoch = source.configMinEpoch;
			dest.configMaxEpoch = source.configMaxEpoch;
			dest.startTime = source.startTime;
			dest.endTime = source.endTime;
			dest.accuracy = source.accuracy;
			dest.error = source.error;
			dest.rse = source.rse;
			dest.numInputs = source.numInputs;
			dest.neurons1 = source.neurons1;
			dest.neurons2 = source.neurons2;
			dest.dataTrain = source.dataTrain;
			dest.trainAlg = source.trainAlg;
			dest.epochs = source.epochs;
			dest.details = source.details;
		}
		/// <summary>
		/// Maps the int form of TrainingAlgorithms to a short label. Values outside the four listed
		/// members return "Unknown".
		/// </summary>
		public static string GetTrainAlgDesc(int trainAlg)
		{
			switch (trainAlg)
			{
				case (int)TrainingAlgorithms.FANN_TRAIN_INCREMENTAL: return "Inc.";
				case (int)TrainingAlgorithms.FANN_TRAIN_BATCH: return "Batch";
				case (int)TrainingAlgorithms.FANN_TRAIN_RPROP: return "RProp";
				case (int)TrainingAlgorithms.FANN_TRAIN_QUICKPROP: return "QProp";
				default: return "Unknown";
			}
		}
		public static string GetErrorFunctionDesc(int errorFunction)
		{
			switch (errorFunction)
			{
				case (int)ErrorFunctions.FANN_ERRORFUNC_LINEAR: return "Linear";
				case (int)ErrorFunctions.FANN_ERRORFUNC_TANH: return "TanH";
				default: return "Unknown";
			}
		}
		/// <summary>
		/// Works on raw ints 0 to 2 instead of the EOptInput enum. Callers must pass the int form,
		/// and any other value returns "Unknown".
		/// </summary>
		public static string GetOptimizeInputs(int optimizeInputs)
		{
			switch (optimizeInputs)
			{
				case 0: return "None";
				case 1: return "All";
				case 2: return "Best";
				default: return "Unknown";
			}
		}
		public static string GetLessonType(ELessonType lessonType)
		{
			switch (lessonType)
			{
				case ELessonType.TRIAL: return "Trial";
				case ELessonType.TRAIN: return "Train";
				case ELessonType.TEST: return "Test";
				default: return "Unknown";
			}
		}
		/// <summary>
		/// The handler changes Value only when the target type is string. Value must hold a boxed
		/// double, or the cast throws. The number is not scaled: 12.345 becomes "12.3%", with
		/// rounding to one place and the current culture's decimal separator.
		/// </summary>
		public void DecimalToPrecent(object sender, ConvertEventArgs cevent)
		{
			if (cevent.DesiredType == typeof(string))
				cevent.Value = string.Format("{0:f1}%", (double)cevent.Value);
		}
	}
}
