/*
 * Describes one system's piping for the report. Pipe holds what every layout shares: the system
 * and pipe type enums, a check flag, a diagram file path, the segment list, the branch-kit counts
 * and the total-material rows. Piping, Piping2, Piping3 and Piping4 each add their own set of
 * length and fall-height figures, all as preformatted strings. ACSystem stores whichever one
 * applies through its Pipe-typed property, so readers must test the runtime type to reach the
 * extra fields.
 */
using System;
using System.Collections.Generic;
using VRFModel.Enum;

namespace VRFSelector.ViewModel.Model.ReportModel
{
    #region 管道信息

    /// <summary>
    /// Base of the four layout classes; it can also be stored on its own, carrying only the shared
    /// data.
    /// </summary>
    [Serializable]
    public class Pipe
    {
        /// <summary>
        /// 系统类型
        /// </summary>
        public PipingSysType PipeSysType { get; set; }

        /// <summary>
        /// 管道类型
        /// </summary>
        public Pipetype PipeType { get; set; }

       public bool IsCheck { get; set; }

   /// <summary>
   /// Holds only a path string; the file itself is neither checked nor loaded here.
   /// </summary>
   public string PipeDiagramFilePath {get; set;} 
        //管段列表
        public List<LinePipe> LinePipe = new List<LinePipe>();
        //分支器
        public Dictionary<string, int> Branch = new Dictionary<string, int>();
        //总配管
        public List<TotalPipe> TotalPiping = new List<TotalPipe>();
    }

    /// <summary>
    /// 总配管信息
    /// </summary>
    public class TotalPipe
    {
        /// <summary>
        /// One row of total piping material. Every column is text, so sums or numeric sorting need
        /// parsing first.
        /// </summary>
        public string PipeOrder { get; set; }
        public string PipediaCol { get; set; }
        public string Length { get; set; }
        public string Elbows { get; set; }
        public string Thickness { get; set; }
        public string PipingType { get; set; }
    }

    /// <summary>
    /// 管段信息
    /// </summary>
    public  class LinePipe
    {

        /// <summary>
        /// One segment row with location, Liquid, GasLow, GasHigh, total length and NELBOWS, all as
        /// text so they print as given.
        /// </summary>
        public string LOCATION { get; set; }
        public string Liquid { get; set; }
        public string GasLow { get; set; }
        public string GasHigh { get; set; }
        public string TotalLength { get; set; }
        public string NELBOWS { get; set; }
    }

    /// <summary>
    /// Adds this layout's figures, such as Ouds_Idus_ActualLength, MainPipeLength and the
    /// MaxFallHeight pair, each a string filled by the caller.
    /// </summary>
    [Serializable]
    public class Piping : Pipe
    {
        public string TotalPipeLength { get; set; }
        public string  Ouds_Idus_ActualLength { get; set; }
        public string Ouds_Idus_EquivalentLength { get; set; }
        public string Idus_PipeLength { get; set; }
        public string FirstBranch_IdusPipeLength { get; set; }
        public string Odus_Idus_Upper { get; set; }
        public string Odus_Idus_Lower;
        public string Idus_Gap { get; set; }
        public string MainPipeLength { get; set; }
        public string Idus_BranchPipeLength { get; set; }
        /// <summary>
        /// TotalLenth, MaxOdusToidus_T/F and the fall-height maxima are declared again in each
        /// subclass rather than in Pipe. Code handling all layouts therefore has to cast to each
        /// type to read them.
        /// </summary>
        public string TotalLenth { get; set; }
        public string MaxOdusToidus_T { get; set; }
        public string MaxOdusToidus_F { get; set; }
        public string MaxLenth_M { get; set; }
        public string MaxLenth_H { get; set; }
        public string MaxFallHeight_Up { get; set; }
        public string MaxFallHeight_Down { get; set; }
        public string idusFallHeight { get; set; }
        public string FirstBranchLength { get; set; }
        public string dMaxLengthBetweenIdacAndBranch { get; set; } 
        
    }
    /// <summary>
    /// Repeats the shared length fields and adds segments and fall heights named after a translator
    /// and a water tank, such as len_Odus_Translator and fallHei_Translator_waterTank.
    /// </summary>
    [Serializable]
    public class Piping2 : Pipe
    {
        public string iTlength_str { get; set; }
        public string Ouds_Idus_ActualLength { get; set; }
        public string Ouds_Idus_EquivalentLength { get; set; }
        public string len_Odus_Translator { get; set; }
        public string fallHei_Odus_Translator { get; set; }
        public string len_Translator_waterTank { get; set; }
        public string fallHei_Translator_waterTank { get; set; }
        public string firtBrach_LastIdus { get; set; }
        public string fallHei_Up_Idus_Odus { get; set; }
        public string fallHei_Down_Idus_Odus { get; set; }
        public string fallHei_Up_Idus_Idus { get; set; }
        public string TotalLenth { get; set; }
        public string MaxOdusToidus_T { get; set; }
        public string MaxOdusToidus_F { get; set; }

        public string dFirstLength { get; set; }

        public string FallHOdusToTranOrGen { get; set; }
        public string WaterTankLength { get; set; }
        public string FallHTranOrGenToWtank { get; set; }
        public string LenFmFirstBrchToIdus { get; set; }
        public string MaxFallHeight_Up { get; set; }
        public string MaxFallHeight_Down { get; set; }
        public string idusFallHeight { get; set; }
    }
    /// <summary>
    /// Follows the same pattern with generator-named fields. Several pairs, such as
    /// fallHei_Odus_Generator and FallHOdusToTranOrGen, are separate properties, so setting one
    /// leaves the other untouched.
    /// </summary>
    [Serializable]
    public class Piping3 : Pipe
    {
        public string iTlength_str { get; set; }
        public string Ouds_Idus_ActualLength { get; set; }
        public string Ouds_Idus_EquivalentLength { get; set; }
        public string firtBrach_LastIdus { get; set; }
        public string fallHei_Up_Idus_Odus { get; set; }
        public string fallHei_Down_Idus_Odus { get; set; }
        public string fallHei_Up_Idus_Idus { get; set; }
        public string fallHei_Odus_Generator { get; set; }
        public string fallHei_Generator_waterTank { get; set; }
        public string len_Odus_Generator { get; set; }
        public string len_Generator_waterTank { get; set; }
        public string len_fistBrch_Generator { get; set; }
        public string TotalLenth { get; set; }
        public string MaxOdusToidus_T { get; set; }
        public string MaxOdusToidus_F { get; set; }
        public string LenFmFirstBrchToIdus { get; set; }
        public string MaxFallHeight_Up { get; set; }
        public string MaxFallHeight_Down { get; set; }
        public string idusFallHeight { get; set; }
        public string FallHOdusToTranOrGen { get; set; }
        public string FallHTranOrGenToWtank { get; set; }
        public string LenFmOdusToGenor { get; set; }
        public string WaterTankLength { get; set; }
        public string LenFrmGatorToFstBrnch { get; set; }
        
    }
    /// <summary>
    /// Adds generator-named fields plus figures such as lenRefrigt_Odus_Generator,
    /// AllGeneratorPipeLength and IdusLengthGap, again all as strings.
    /// </summary>
    [Serializable]
    public class Piping4 : Pipe
    {
        public string iTlength_str { get; set; }
        public string Ouds_Idus_ActualLength { get; set; }
        public string Ouds_Idus_EquivalentLength { get; set; }
        public string len_farIdus_CloseIdus { get; set; }
        public string len_firtBrach_LastIdus { get; set; }
        public string fallHei_Up_Idus_Odus { get; set; }
        public string fallHei_Down_Idus_Odus { get; set; }
        public string fallHei_Odus_Generator { get; set; }
        public string fallHei_Up_Idus_Idus { get; set; }
        public string len_first { get; set; }
        public string len_idus_closeBranch { get; set; }
        public string lenRefrigt_Odus_Generator { get; set; }
        public string AllGeneratorPipeLength { get; set; }
        public string len_Generator_waterTank { get; set; }
        public string TotalLenth { get; set; }
        public string MaxOdusToidus_T { get; set; }
        public string MaxOdusToidus_F { get; set; }
        public string IdusLengthGap { get; set; }
        public string LenFmFirstBrchToIdus { get; set; }
        public string MaxFallHeight_Up { get; set; }
        public string MaxFallHeight_Down { get; set; }
        public string FallHOdusToTranOrGen { get; set; }
        public string idusFallHeight { get; set; }
        public string dFirstLength { get; set; }
        public string dMaxLengthBetweenIdacAndBranch { get; set; }
        public string MaxRefrigtOdusToGen_HWat { get; set; }
        public string AllGeneratorLen { get; set; }
        public string WaterTankLength { get; set; }

        
    }
    #endregion
}
