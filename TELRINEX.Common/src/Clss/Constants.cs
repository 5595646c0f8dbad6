namespace TELRINEX.Common.Clss
{
	public static class Const
    {
        /// <summary>
        /// in the old UI, there was a number to mark which point is selected.
        /// </summary>
        public const string MARK = "Surveypoint";
		public const string SQUARE_COLUMN = "SquareColumn";
		public const string ROUND_COLUMN = "RoundColumn";
		/// <summary>
		/// window section name first generation, will replace with three colors window
		/// </summary>
		public const string WND1 = "TELRINEX_Window_1-section";
		/// <summary>
		/// window section name first generation, will replace with three colors window
		/// </summary>
		public const string WND2 = "TELRINEX_Window_2-section";
		public const string DR1 = "TELRINEX_Door_1-section";
		public const string DR2 = "TELRINEX_Door_2-section";
		public const string BEAM = "Beam";
		public const string BoundingBox = "ObleRa_BoundingBox";

		/// <summary>
		/// 1 foot per 304.8 millimeter            
		/// </summary>
		public const double SCALE = 304.8;

		/// <summary>
		/// Coordinate limits. The unit is not stated here.
		/// </summary>
		public const int VALID_MIN_COORDINATE = -30000;
		public const int VALID_MAX_COORDINATE = 30000;
	}

    public static class ObleRaElementType
    {
        public const string Point = "point";
        public const string Layout = "layout";
        public const string Section = "section";
        public const string CloudExport = "cloudexport";
		public const string Vectorizer = "vectorizergroup";
		public const string Align = "transform";
		public const string Mesh = "mesh";
		public const string Merger = "merger";
	}
}
