/*
 * Holds one analysis result: its value and unit, the reference mean and standard deviation,
 * display text for the observed range, a group and a drawing color. The constructor sets every
 * property at once, and all of them stay publicly settable afterwards.
 */
namespace MelsaFen
{
    public class AnalysisDataStruct
    {
        public string Name { get; set; }
        /// <summary>
        /// 分析简称
        /// </summary>
        public string Abbr { get; set; }
        /// <summary>
        /// 分析数值
        /// </summary>
        public double Value { get; set; }
        /// <summary>
        /// 单位（°、mm、%等）
        /// </summary>
        public string Unit { get; set; }
        /// <summary>
        /// 标准差
        /// </summary>
        public double SD { get; set; }
        /// <summary>
        /// 平均值
        /// </summary>
        public double Mean { get; set; }
        /// <summary>
        /// 观察数值输出内容
        /// </summary>
        public string RangeOutput { get; set; }
        /// <summary>
        /// 组别（绘画等）
        /// </summary>
        public string Group { get; set; }
        /// <summary>
        /// 绘图颜色
        /// </summary>
        public string Color { get; set; }


        /// <summary>
        /// Copies each argument into its matching property without checks, so null strings or NaN
        /// numbers are stored as passed. Callers must pass sd before mean.
        /// </summary>
        public AnalysisDataStruct(string name, string abbr, double value, string unit, double sd, double mean, string rangeoutput, string group, string color)
        {
            this.Name = name;
            this.Abbr = abbr;
            this.Value = value;
            this.Unit = unit;
            this.SD = sd;
            this.Mean = mean;
            this.RangeOutput = rangeoutput;
            this.Group = group;
            this.Color = color;
        }
    }
}
