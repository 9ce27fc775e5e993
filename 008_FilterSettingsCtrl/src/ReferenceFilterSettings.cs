/*
 * Produces the default crossover filter settings for one speaker channel from a channel-type code,
 * a speaker-type code and a woofer mode, and turns chosen settings into coefficient arrays. The
 * constructor fills read-only fields with the default filter type, model, cutoff indices and
 * slopes. When expert is false, it also fills the editable index ranges and the list of allowed
 * filter types. The two static GetReferenceFilter overloads return the defaults for a filter type
 * the caller picks. Cutoffs are carried as indices from FilterSettings.GetFrequencyIndex, and
 * CalculateParameters reads them back through FilterSettings.filter_frequencies before calling
 * FilterSynth.CalculateIntermediateVariables; -1 marks a section or range that does not apply.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace FilterSettingsCtrl
{
    /// <summary>
    /// 基準フィルターのセットアップ値
    /// </summary>
    public class ReferenceFilterSettings
    {
        /// <summary>
        /// Sentinel for a setting that has no value. The class writes the same -1 as a literal for
        /// absent cutoff indices, slopes and range bounds, so code that reads these fields should
        /// test for -1 rather than for this name.
        /// </summary>
        const int NOT_SET = -1;

        /// <summary>
        /// Default cutoff points in Hz. Each is passed to FilterSettings.GetFrequencyIndex and only
        /// the resulting int index is stored, so a default can only land on a frequency the
        /// filter_frequencies table holds. FC_MAX and FC_MIN serve as the open ends of the band, as
        /// when GetReferenceFilter puts a tweeter LPF at 20000 Hz or a woofer HPF at 20 Hz.
        /// </summary>
        const float FC_MAX = 20000.0f;                     // 上限周波数
        const float FC_HI = 3000.0f;                       // 高域スピーカー用下限周波数 3000 Hz
        const float FC_MD = 500.0f;                        // 中域スピーカー用範囲　500～16000 Hz
        const float FC_LO = 80.0f;                         // 低域スピーカー用上限周波数 80 Hz
        const float FC_MIN = 20.0f;                        // 下限周波数

        /// <summary>
        /// Editable bounds in Hz for the channel matched by the MlID/TW_L test, used only when
        /// expert is false. The constructor converts each one through GetFrequencyIndex into
        /// LpFcMin, LpFcMax, HpFcMin and HpFcMax, so the stored limits are indices, not Hz. For
        /// example, 20 and 400 become the index bounds for both sections of that channel.
        /// </summary>
        const float SB_RANGE_LP_INDEX_MIN = 20.0f;          // スルーベースターゲットチャネルLPFのインデックス下限値
        const float SB_RANGE_LP_INDEX_MAX = 400.0f;         // スルーベースターゲットチャネルLPFのインデックス上限値
        const float SB_RANGE_HP_INDEX_MIN = 20.0f;          // スルーベースターゲットチャネルHPFのインデックス下限値
        const float SB_RANGE_HP_INDEX_MAX = 400.0f;         // スルーベースターゲットチャネルHPFのインデックス上限値

        /// <summary>
        /// Full-range bounds: both sections span the whole 20 to 20000 Hz band, the same span as
        /// FC_MIN to FC_MAX.
        /// </summary>
        const float FR_RANGE_LP_INDEX_MIN = 20.0f;          // フルレンジターゲットチャネルLPFのインデックス下限値
        const float FR_RANGE_LP_INDEX_MAX = 20000.0f;       // フルレンジターゲットチャネルLPFのインデックス上限値
        const float FR_RANGE_HP_INDEX_MIN = 20.0f;          // フルレンジターゲットチャネルHPFのインデックス下限値
        const float FR_RANGE_HP_INDEX_MAX = 20000.0f;       // フルレンジターゲットチャネルHPFのインデックス上限値

        /// <summary>
        /// Woofer bounds: 20 to 10000 Hz for both sections. This is wider than the 80 to 3000 Hz in
        /// which the constructor's woofer defaults sit, so in Hz those defaults fall inside the
        /// range.
        /// </summary>
        const float WF_RANGE_LP_INDEX_MIN = 20.0f;          // ウーファーターゲットチャネルLPFのインデックス下限値
        const float WF_RANGE_LP_INDEX_MAX = 10000.0f;       // ウーファーターゲットチャネルLPFのインデックス上限値
        const float WF_RANGE_HP_INDEX_MIN = 20.0f;          // ウーファーターゲットチャネルHPFのインデックス下限値
        const float WF_RANGE_HP_INDEX_MAX = 10000.0f;       // ウーファーターゲットチャネルHPFのインデックス上限値

        /// <summary>
        /// Midrange bounds: 500 to 16000 Hz for both sections. The constructor's midrange defaults
        /// (HPF at 500 Hz, LPF at 3000 Hz) sit inside them, with the HPF default right on the lower
        /// edge.
        /// </summary>
        const float MR_RANGE_LP_INDEX_MIN = 500.0f;         // ミッドレンジターゲットチャネルLPFのインデックス下限値
        const float MR_RANGE_LP_INDEX_MAX = 16000.0f;       // ミッドレンジターゲットチャネルLPFのインデックス上限値
        const float MR_RANGE_HP_INDEX_MIN = 500.0f;         // ミッドレンジターゲットチャネルHPFのインデックス下限値
        const float MR_RANGE_HP_INDEX_MAX = 16000.0f;       // ミッドレンジターゲットチャネルHPFのインデックス上限値

        /// <summary>
        /// Mid-high bounds: 500 to 20000 Hz for both sections. They cover both HPF defaults the
        /// constructor may pick for this channel, 500 Hz and 3000 Hz.
        /// </summary>
        const float MH_RANGE_LP_INDEX_MIN = 500.0f;         // ミッドハイレンジターゲットチャネルLPFのインデックス下限値
        const float MH_RANGE_LP_INDEX_MAX = 20000.0f;       // ミッドハイレンジターゲットチャネルLPFのインデックス上限値
        const float MH_RANGE_HP_INDEX_MIN = 500.0f;         // ミッドハイレンジターゲットチャネルHPFのインデックス下限値
        const float MH_RANGE_HP_INDEX_MAX = 20000.0f;       // ミッドハイレンジターゲットチャネルHPFのインデックス上限値

        /// <summary>
        /// Tweeter bounds: 3000 to 20000 Hz for both sections, so the 3000 Hz HPF default the
        /// constructor picks sits exactly on the lower edge.
        /// </summary>
        const float TW_RANGE_LP_INDEX_MIN = 3000.0f;        // トゥイーターターゲットチャネルLPFのインデックス下限値
        const float TW_RANGE_LP_INDEX_MAX = 20000.0f;       // トゥイーターターゲットチャネルLPFのインデックス上限値
        const float TW_RANGE_HP_INDEX_MIN = 3000.0f;        // トゥイーターターゲットチャネルHPFのインデックス下限値
        const float TW_RANGE_HP_INDEX_MAX = 20000.0f;       // トゥイーターターゲットチャネルHPFのインデックス上限値

        /// <summary>
        /// ウーファ動作モード
        /// </summary>
        int WooferMode;
        /// <summary>
        /// フィルター形式
        /// </summary>
        public readonly int FilterType;
        /// <summary>
        /// フィルター式
        /// </summary>
        public readonly int FilterModel;
        /// <summary>
        /// 基準フィルターで使用が可能なフィルター形式一覧
        /// </summary>
        public readonly int[] FilterTypeRange;
        /// <summary>
        /// HPFの遮断周波数
        /// </summary>
        public readonly int HpFc;
        /// <summary>
        /// HPF用周波数範囲最小値
        /// </summary>
        public readonly int HpFcMin;
        /// <summary>
        /// HPF用周波数範囲最大値
        /// </summary>
        public readonly int HpFcMax;
        /// <summary>
        /// HPFの傾斜
        /// </summary>
        public readonly int HpSl;
        /// <summary>
        /// LPFの遮断周波数
        /// </summary>
        public readonly int LpFc;
        /// <summary>
        /// LPFの傾斜
        /// </summary>
        public readonly int LpSl;
        /// <summary>
        /// LPF用周波数範囲最小値
        /// </summary>
        public readonly int LpFcMin;
        /// <summary>
        /// LPF用周波数範囲最大値
        /// </summary>
        public readonly int LpFcMax;


        /// <summary>
        /// Builds the defaults for one channel. ch_type selects the branch: first the MlID/TW_L
        /// test, then the DAC_CH bits. ls_type picks a sub-branch by its LS_TYPE_DC and
        /// LS_TYPE_OTHER bits, and woofer_mode only moves the woofer LPF between 3000 Hz and 500
        /// Hz. When expert is false, the branch also fills the index ranges and FilterTypeRange;
        /// when expert is true those keep -1 and null. A read-only field that no branch assigns
        /// keeps the C# default of 0.
        /// </summary>
        public ReferenceFilterSettings(int woofer_mode, int ch_type, int ls_type, bool expert)
	    {
	        // Kept in a field so the woofer branch below can compare it with WOOFER_LARGE. The
	        // static methods take woofer_mode as a parameter instead.
	        WooferMode       = woofer_mode;
            // Defaults for the expert case. With expert true no branch overwrites these, so
            // FilterTypeRange stays null and every range bound stays -1. Readers of these fields
            // must handle both before indexing or iterating.
            FilterTypeRange  = null;
            HpFcMin = HpFcMax = -1;
            LpFcMin = LpFcMax = -1;

            // スルーベースch
            if ((ch_type & SetupPage.AssignMlti.MlID) == SetupPage.AssignMlti.TW_L)
            {
                // The MlID/TW_L test runs before the DAC_CH switch and returns, so a ch_type whose
                // MlID bits equal TW_L gets these settings whatever its DAC_CH bits hold. The
                // default is an LPF only, at the index for 80 Hz with a 12 dB slope.
                FilterType = (int)FilterSettings.FilterType.LPF;
                FilterModel = (int)FilterSettings.Model.MODEL_LINKWITZ;
                // LPFの周波数と傾斜
                LpFc = FilterSettings.GetFrequencyIndex(FC_LO);
                LpSl = (int)FilterSettings.Slope.SLOPE_12dB;
                // HPFの周波数と傾斜は不要
                HpFc = -1;
                // -1 in HpFc and HpSl marks the HPF as unused. With FilterType LPF,
                // CalculateParameters bypasses the HPF and never indexes filter_frequencies with
                // this -1.
                HpSl = -1;

                // 「初期」の場合（編集不可な場合）
                if (false == expert)
                {
                    // ターゲットチャネルLPFのインデックスの下限値と上限値
                    LpFcMin = FilterSettings.GetFrequencyIndex(SB_RANGE_LP_INDEX_MIN);
                    // The LPF bounds come from 20 and 400 Hz, which bracket the 80 Hz default held
                    // in LpFc.
                    LpFcMax = FilterSettings.GetFrequencyIndex(SB_RANGE_LP_INDEX_MAX);
                    // ターゲットチャネルHPFのインデックスの下限値と上限値
                    HpFcMin = FilterSettings.GetFrequencyIndex(SB_RANGE_HP_INDEX_MIN);
                    // HPF bounds are filled even though the default has no HPF, because
                    // FilterTypeRange below also lets the user switch to HPF_LPF, which needs an
                    // HPF range.
                    HpFcMax = FilterSettings.GetFrequencyIndex(SB_RANGE_HP_INDEX_MAX);
                    // 基準モデルで使用可能な基準フィルター形式のリスト
                    FilterTypeRange = new Int32[] { (int)FilterSettings.FilterType.LPF, (int)FilterSettings.FilterType.HPF_LPF };
                }
                // Returning here keeps the DAC_CH switch below from overwriting these settings
                // when the DAC_CH bits of the same ch_type also match a case.
                return;
            }

            // Only the DAC_CH bits of ch_type choose the case. A value whose masked bits match
            // none of the five cases falls to default, which assigns nothing.
            switch ((ch_type & SetupPage.AssignMlti.DAC_CH))
            {
                // フルレンジch
                case SetupPage.AssignMlti.FULL:
                    // Full-range channels default to no filtering: FilterType NONE, with every
                    // cutoff and slope at -1. CalculateParameters turns this into two bypassed
                    // sections.
                    FilterType = (int)FilterSettings.FilterType.NONE;
                    // This is the only branch that sets the model to NOT_SET. CalculateParameters
                    // treats any model other than MODEL_BUTTERWORTH, this one included, as
                    // linkwitz_riley.
                    FilterModel = NOT_SET;
                    LpFc = -1;
                    LpSl = -1;
                    HpFc = -1;
                    // All four -1 values mark both sections as unused, matching FilterType NONE,
                    // so no cutoff index from this branch reaches filter_frequencies.
                    HpSl = -1;

                    // 「初期」の場合（編集不可な場合）
                    if (false == expert)
                    {
                        // ターゲットチャネルLPFのインデックスの下限値と上限値
                        LpFcMin = FilterSettings.GetFrequencyIndex(FR_RANGE_LP_INDEX_MIN);
                        // Both bounds span the full 20 to 20000 Hz band. FilterTypeRange below
                        // offers all four types, NONE, LPF, HPF and HPF_LPF, and it is the only
                        // list in this class that includes NONE.
                        LpFcMax = FilterSettings.GetFrequencyIndex(FR_RANGE_LP_INDEX_MAX);
                        // ターゲットチャネルHPFのインデックスの下限値と上限値
                        HpFcMin = FilterSettings.GetFrequencyIndex(FR_RANGE_HP_INDEX_MIN);
                        HpFcMax = FilterSettings.GetFrequencyIndex(FR_RANGE_HP_INDEX_MAX);
                        // 基準モデルで使用可能な基準フィルター形式のリスト
                        FilterTypeRange = new Int32[] { (int)FilterSettings.FilterType.NONE, (int)FilterSettings.FilterType.LPF, (int)FilterSettings.FilterType.HPF, (int)FilterSettings.FilterType.HPF_LPF };
                    }

                    break;

                // ウーファーch
                case SetupPage.AssignMlti.WFR:
                    // LS_TYPE_DC is tested before LS_TYPE_OTHER, so an ls_type with both bits set
                    // takes this branch. Each test requires every bit of its mask to be set. In
                    // this constructor all three woofer sub-branches assign the same values, so
                    // the speaker type does not change the woofer defaults.
                    if ((ls_type & SetupPage.AssignMlti.LS_TYPE_DC) == SetupPage.AssignMlti.LS_TYPE_DC)
                    {
                        FilterType = (int)FilterSettings.FilterType.HPF_LPF;
                        // 使用可能な基準モデルは、Bestcone Linkwitzモデル、Butterworthモデルのみ
                        FilterModel = (int)FilterSettings.Model.MODEL_LINKWITZ;
                        // Worked example: woofer_mode equal to WOOFER_LARGE gives LpFc for 3000
                        // Hz, and any other value gives LpFc for 500 Hz. In both cases HpFc is the
                        // index for 80 Hz, so the pass band runs from 80 to 3000 Hz or from 80 to
                        // 500 Hz.
                        if (WooferMode == (int)FilterSettings.Woofer.WOOFER_LARGE)
                        {
                            LpFc = FilterSettings.GetFrequencyIndex(FC_HI);
                        }
                        else
                        {
                            LpFc = FilterSettings.GetFrequencyIndex(FC_MD);
                        }
                        LpSl = (int)FilterSettings.Slope.SLOPE_12dB;
                        // The woofer HPF default here uses FC_LO, 80 Hz, whereas
                        // GetReferenceFilter places a woofer HPF at FC_MIN, 20 Hz. The constructor
                        // default and the per-type default therefore differ for this channel.
                        HpFc = FilterSettings.GetFrequencyIndex(FC_LO);
                        HpSl = (int)FilterSettings.Slope.SLOPE_12dB;
                    }
                    else if ((ls_type & SetupPage.AssignMlti.LS_TYPE_OTHER) == SetupPage.AssignMlti.LS_TYPE_OTHER)
                    {
                        FilterType = (int)FilterSettings.FilterType.HPF_LPF;
                        // 使用可能な基準モデルは、Bestcone Linkwitzモデル、Butterworthモデルのみ
                        FilterModel = (int)FilterSettings.Model.MODEL_LINKWITZ;
                        // The LS_TYPE_OTHER branch makes the same woofer_mode choice as the DC
                        // branch above, so the constructor's woofer LpFc never depends on ls_type,
                        // only on woofer_mode.
                        if (WooferMode == (int)FilterSettings.Woofer.WOOFER_LARGE)
                        {
                            LpFc = FilterSettings.GetFrequencyIndex(FC_HI);
                        }
                        else
                        {
                            LpFc = FilterSettings.GetFrequencyIndex(FC_MD);
                        }
                        LpSl = (int)FilterSettings.Slope.SLOPE_12dB;
                        HpFc = FilterSettings.GetFrequencyIndex(FC_LO);
                        HpSl = (int)FilterSettings.Slope.SLOPE_12dB;
                    }
                    else
                    {
                        // Neither speaker-type bit is set here; the values are the same as in the
                        // two branches above.
                        FilterType = (int)FilterSettings.FilterType.HPF_LPF;
                        // 使用可能な基準モデルは、Bestcone Linkwitzモデル、Butterworthモデルのみ
                        FilterModel = (int)FilterSettings.Model.MODEL_LINKWITZ;
                        if (WooferMode == (int)FilterSettings.Woofer.WOOFER_LARGE)
                        {
                            LpFc = FilterSettings.GetFrequencyIndex(FC_HI);
                        }
                        else
                        {
                            LpFc = FilterSettings.GetFrequencyIndex(FC_MD);
                        }
                        LpSl = (int)FilterSettings.Slope.SLOPE_12dB;
                        HpFc = FilterSettings.GetFrequencyIndex(FC_LO);
                        HpSl = (int)FilterSettings.Slope.SLOPE_12dB;
                    }
                    // 「初期」の場合（編集不可な場合）
                    if (false == expert)
                    {
                        // ターゲットチャネルLPFのインデックスの下限値と上限値
                        LpFcMin = FilterSettings.GetFrequencyIndex(WF_RANGE_LP_INDEX_MIN);
                        // Woofer LPF and HPF bounds are both 20 to 10000 Hz. FilterTypeRange below
                        // offers only LPF and HPF_LPF, so HPF alone is not listed for a woofer.
                        LpFcMax = FilterSettings.GetFrequencyIndex(WF_RANGE_LP_INDEX_MAX);
                        // ターゲットチャネルHPFのインデックスの下限値と上限値
                        HpFcMin = FilterSettings.GetFrequencyIndex(WF_RANGE_HP_INDEX_MIN);
                        HpFcMax = FilterSettings.GetFrequencyIndex(WF_RANGE_HP_INDEX_MAX);
                        // 基準モデルで使用可能な基準フィルター形式のリスト
                        FilterTypeRange = new Int32[] { (int)FilterSettings.FilterType.LPF, (int)FilterSettings.FilterType.HPF_LPF };
                        // 使用可能な基準モデルは、Bestcone Linkwitzモデル、Butterworthモデルのみ
                        FilterModel = (int)FilterSettings.Model.MODEL_LINKWITZ;
                    }

                    // Ends the woofer case. The FilterModel assignment just above repeats
                    // MODEL_LINKWITZ, so the model is the same whether or not expert is set.
                    break;

                // ミッドレンジch
                case SetupPage.AssignMlti.MID:
                    // Midrange channels default to HPF_LPF from 500 Hz (HpFc) to 3000 Hz (LpFc)
                    // with 12 dB slopes. The three sub-branches differ only in which ls_type test
                    // selects them; they assign the same values.
                    if ((ls_type & SetupPage.AssignMlti.LS_TYPE_DC) == SetupPage.AssignMlti.LS_TYPE_DC)
                    {
                        FilterType = (int)FilterSettings.FilterType.HPF_LPF;
                        FilterModel = (int)FilterSettings.Model.MODEL_LINKWITZ;
                        LpFc = FilterSettings.GetFrequencyIndex(FC_HI);
                        LpSl = (int)FilterSettings.Slope.SLOPE_12dB;
                        HpFc = FilterSettings.GetFrequencyIndex(FC_MD);
                        HpSl = (int)FilterSettings.Slope.SLOPE_12dB;
                    }
                    else if ((ls_type & SetupPage.AssignMlti.LS_TYPE_OTHER) == SetupPage.AssignMlti.LS_TYPE_OTHER)
                    {
                        FilterType = (int)FilterSettings.FilterType.HPF_LPF;
                        FilterModel = (int)FilterSettings.Model.MODEL_LINKWITZ;
                        LpFc = FilterSettings.GetFrequencyIndex(FC_HI);
                        LpSl = (int)FilterSettings.Slope.SLOPE_12dB;
                        HpFc = FilterSettings.GetFrequencyIndex(FC_MD);
                        HpSl = (int)FilterSettings.Slope.SLOPE_12dB;
                    }
                    else
                    {
                        FilterType = (int)FilterSettings.FilterType.HPF_LPF;
                        FilterModel = (int)FilterSettings.Model.MODEL_LINKWITZ;
                        LpFc = FilterSettings.GetFrequencyIndex(FC_HI);
                        LpSl = (int)FilterSettings.Slope.SLOPE_12dB;
                        HpFc = FilterSettings.GetFrequencyIndex(FC_MD);
                        HpSl = (int)FilterSettings.Slope.SLOPE_12dB;
                    }
                    // 「初期」の場合（編集不可な場合）
                    if (false == expert)
                    {
                        // ターゲットチャネルLPFのインデックスの下限値と上限値
                        LpFcMin = FilterSettings.GetFrequencyIndex(MR_RANGE_LP_INDEX_MIN);
                        LpFcMax = FilterSettings.GetFrequencyIndex(MR_RANGE_LP_INDEX_MAX);
                        // ターゲットチャネルHPFのインデックスの下限値と上限値
                        HpFcMin = FilterSettings.GetFrequencyIndex(MR_RANGE_HP_INDEX_MIN);
                        // With expert false the midrange gets 500 to 16000 Hz bounds for both
                        // sections. FilterTypeRange then holds HPF_LPF alone, so no other filter
                        // type is offered for this channel.
                        HpFcMax = FilterSettings.GetFrequencyIndex(MR_RANGE_HP_INDEX_MAX);
                        // 基準モデルで使用可能な基準フィルター形式のリスト
                        FilterTypeRange = new Int32[] { (int)FilterSettings.FilterType.HPF_LPF };
                        FilterModel = (int)FilterSettings.Model.MODEL_LINKWITZ;
                    }

                    break;

                // ミッドハイレンジch
                case SetupPage.AssignMlti.MH:

                    // Only an ls_type without the LS_TYPE_DC bit enters here. With that bit set,
                    // the mid-high channel gets no FilterType, cutoff or slope assignment, and
                    // those fields stay 0. The expert block below still sets the range fields,
                    // FilterTypeRange and FilterModel when expert is false.
                    if ((ls_type & SetupPage.AssignMlti.LS_TYPE_DC) != SetupPage.AssignMlti.LS_TYPE_DC)
                    {
                        if ((ls_type & SetupPage.AssignMlti.LS_TYPE_OTHER) == SetupPage.AssignMlti.LS_TYPE_OTHER)
                        {
                            // With LS_TYPE_OTHER set, the default is an HPF only, at 500 Hz; the
                            // LPF fields take -1.
                            FilterType = (int)FilterSettings.FilterType.HPF;
                            FilterModel = (int)FilterSettings.Model.MODEL_LINKWITZ;
                            LpFc = -1;
                            LpSl = -1;
                            HpFc = FilterSettings.GetFrequencyIndex(FC_MD);
                            // The 12 dB slope is the only slope value other than -1 that this
                            // class assigns anywhere, in the constructor and in both
                            // GetReferenceFilter overloads.
                            HpSl = (int)FilterSettings.Slope.SLOPE_12dB;
                        }
                        else
                        {
                            // Neither speaker-type bit is set: the default is an HPF only, at 3000
                            // Hz. The speaker type therefore moves the mid-high HPF default
                            // between 500 Hz and 3000 Hz.
                            FilterType = (int)FilterSettings.FilterType.HPF;
                            FilterModel = (int)FilterSettings.Model.MODEL_LINKWITZ;
                            LpFc = -1;
                            LpSl = -1;
                            HpFc = FilterSettings.GetFrequencyIndex(FC_HI);
                            HpSl = (int)FilterSettings.Slope.SLOPE_12dB;
                        }
                    }
                    // 「初期」の場合（編集不可な場合）
                    if (false == expert)
                    {
                        // ターゲットチャネルLPFのインデックスの下限値と上限値
                        LpFcMin = FilterSettings.GetFrequencyIndex(MH_RANGE_LP_INDEX_MIN);
                        // Bounds of 500 to 20000 Hz cover both possible HPF defaults, and
                        // FilterTypeRange below offers HPF and HPF_LPF for this channel.
                        LpFcMax = FilterSettings.GetFrequencyIndex(MH_RANGE_LP_INDEX_MAX);
                        // ターゲットチャネルHPFのインデックスの下限値と上限値
                        HpFcMin = FilterSettings.GetFrequencyIndex(MH_RANGE_HP_INDEX_MIN);
                        HpFcMax = FilterSettings.GetFrequencyIndex(MH_RANGE_HP_INDEX_MAX);
                        // 基準モデルで使用可能な基準フィルター形式のリスト
                        FilterTypeRange = new Int32[] { (int)FilterSettings.FilterType.HPF, (int)FilterSettings.FilterType.HPF_LPF };
                        // 使用可能な基準モデルは、Bestcone Linkwitzモデル、Butterworthモデルのみ
                        FilterModel = (int)FilterSettings.Model.MODEL_LINKWITZ;
                    }
                    break;

                // トゥイーターch
                case SetupPage.AssignMlti.TW:
                    // Tweeter channels default to an HPF only, at 3000 Hz with a 12 dB slope and
                    // no LPF. All three sub-branches assign these same values.
                    if ((ls_type & SetupPage.AssignMlti.LS_TYPE_DC) == SetupPage.AssignMlti.LS_TYPE_DC)
                    {
                        FilterType = (int)FilterSettings.FilterType.HPF;
                        FilterModel = (int)FilterSettings.Model.MODEL_LINKWITZ;
                        LpFc = -1;
                        LpSl = -1;
                        HpFc = FilterSettings.GetFrequencyIndex(FC_HI);
                        HpSl = (int)FilterSettings.Slope.SLOPE_12dB;
                    }
                    else if ((ls_type & SetupPage.AssignMlti.LS_TYPE_OTHER) == SetupPage.AssignMlti.LS_TYPE_OTHER)
                    {
                        FilterType = (int)FilterSettings.FilterType.HPF;
                        FilterModel = (int)FilterSettings.Model.MODEL_LINKWITZ;
                        LpFc = -1;
                        LpSl = -1;
                        HpFc = FilterSettings.GetFrequencyIndex(FC_HI);
                        HpSl = (int)FilterSettings.Slope.SLOPE_12dB;
                    }
                    else
                    {
                        FilterType = (int)FilterSettings.FilterType.HPF;
                        FilterModel = (int)FilterSettings.Model.MODEL_LINKWITZ;
                        LpFc = -1;
                        LpSl = -1;
                        HpFc = FilterSettings.GetFrequencyIndex(FC_HI);
                        // As in the two branches above, the tweeter LPF stays unused: LpFc and
                        // LpSl are -1, so a default tweeter setting never asks CalculateParameters
                        // for an LPF cutoff.
                        HpSl = (int)FilterSettings.Slope.SLOPE_12dB;
                    }
                    // 「初期」の場合（編集不可な場合）
                    if (false == expert)
                    {
                        // ターゲットチャネルLPFのインデックスの下限値と上限値
                        LpFcMin = FilterSettings.GetFrequencyIndex(TW_RANGE_LP_INDEX_MIN);
                        LpFcMax = FilterSettings.GetFrequencyIndex(TW_RANGE_LP_INDEX_MAX);
                        // ターゲットチャネルHPFのインデックスの下限値と上限値
                        HpFcMin = FilterSettings.GetFrequencyIndex(TW_RANGE_HP_INDEX_MIN);
                        // The tweeter bounds start at 3000 Hz, equal to the HPF default, so that
                        // default sits on the lowest selectable index. FilterTypeRange offers HPF
                        // and HPF_LPF.
                        HpFcMax = FilterSettings.GetFrequencyIndex(TW_RANGE_HP_INDEX_MAX);
                        // 基準モデルで使用可能な基準フィルター形式のリスト
                        FilterTypeRange = new Int32[] { (int)FilterSettings.FilterType.HPF, (int)FilterSettings.FilterType.HPF_LPF };
                        // 使用可能な基準モデルは、Bestcone Linkwitzモデル、Butterworthモデルのみ
                        FilterModel = (int)FilterSettings.Model.MODEL_LINKWITZ;
                    }
                    // Ends the tweeter case. FilterModel is MODEL_LINKWITZ whether or not expert
                    // is set.
                    break;

                // 上記以外
                default:
                    // Unmatched channel codes assign nothing here. FilterType, FilterModel,
                    // cutoffs and slopes keep 0, the range bounds keep -1, and FilterTypeRange
                    // stays null.
                    break;
            }
	    }

        /// <summary>
        /// 引数で与えたpropertiesファイルの構成から基準フィルターのダイアログで
        /// 設定すべき基準フィルター形式に応じた値を取得する。
        /// </summary>
        /// <param name="woofer_mode">ウーファー動作モード</param>
        /// <param name="ch_type">構成パーツのチャネルタイプ</param>
        /// <param name="ls_type">構成パーツのスピーカータイプ</param>
        /// <param name="filter_type">基準フィルター形式</param>
        /// <param name="filter_model">基準フィルター式</param>
        /// <param name="lpfc">LPF用周波数(返却用)</param>
        /// <param name="hpfc">HPF用周波数(返却用)</param>
        /// <param name="lpsl">LPF用傾斜(返却用)</param>
        /// <param name="hpsl">HPF用傾斜(返却用)</param>
        public static void GetReferenceFilter(int woofer_mode, int ch_type, int ls_type, int filter_type,
                                           out int filter_model, out int lpfc, out int hpfc, out int lpsl, out int hpsl)
        {
            // 返却用変数を初期化する
            filter_model = -1;
            // Returns the default model, cutoff indices and slopes for one filter_type chosen by
            // the caller, using the same channel and speaker-type branching as the constructor.
            // Every output starts at -1. A filter_type that matches none of the LPF, HPF and
            // HPF_LPF cases therefore returns -1 in all five outputs, and a section the type does
            // not use keeps -1. Values are returned even for types the constructor's
            // FilterTypeRange does not list for that channel.
            lpfc = -1;
            hpfc = -1;
            lpsl = -1;
            hpsl = -1;

            // スルーベースch
            if ((ch_type & SetupPage.AssignMlti.MlID) == SetupPage.AssignMlti.TW_L)
            {
                // For the MlID/TW_L channel, the LPF sits at 80 Hz and the HPF at 20 Hz, the
                // lowest band edge. As in the constructor, this check precedes the DAC_CH switch
                // and returns.
                switch (filter_type)
                {
                    // LPF
                    case (int)FilterSettings.FilterType.LPF:
                        // 基準フィルター式
                        filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                        // LPF用周波数
                        lpfc = FilterSettings.GetFrequencyIndex(FC_LO);
                        // LPF用傾斜
                        lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                        // HPF用周波数
                        hpfc = -1;
                        // HPF用傾斜
                        hpsl = -1;
                        break;
                    // HPF
                    case (int)FilterSettings.FilterType.HPF:
                        // 基準フィルター式
                        filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                        // LPF用周波数
                        lpfc = -1;
                        // LPF用傾斜
                        lpsl = -1;
                        // HPF用周波数
                        hpfc = FilterSettings.GetFrequencyIndex(FC_MIN);
                        // HPF用傾斜
                        hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                        break;
                    // LPF/HPF
                    case (int)FilterSettings.FilterType.HPF_LPF:
                        // 基準フィルター式
                        filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                        // LPF用周波数
                        lpfc = FilterSettings.GetFrequencyIndex(FC_LO);
                        // LPF用傾斜
                        lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                        // HPF用周波数
                        hpfc = FilterSettings.GetFrequencyIndex(FC_MIN);
                        // HPF用傾斜
                        hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                        // Worked example: filter_type HPF_LPF yields filter_model MODEL_LINKWITZ,
                        // lpfc for 80 Hz, hpfc for 20 Hz, and SLOPE_12dB for both slopes.
                        break;
                    // Any other filter_type leaves the -1 set at the start, filter_model included.
                    default:
                        break;
                }
                // Returning stops the DAC_CH switch below from replacing these outputs.
                return;
            }

            // Only the DAC_CH bits select the case; a code outside the five cases returns -1 in
            // every output.
            switch ((ch_type & SetupPage.AssignMlti.DAC_CH))
            {
                // フルレンジch
                case SetupPage.AssignMlti.FULL:
                    // For a full-range channel the sections sit at the two band edges: the LPF at
                    // 20000 Hz and the HPF at 20 Hz. Even HPF_LPF leaves the whole band between
                    // the two cutoffs.
                    switch (filter_type)
                    {
                        // LPF
                        case (int)FilterSettings.FilterType.LPF:
                            // 基準フィルター式
                            filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                            // LPF用周波数
                            lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                            // LPF用傾斜
                            lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                            // HPF用周波数
                            hpfc = -1;
                            // HPF用傾斜
                            hpsl = -1;
                            break;
                        // HPF
                        case (int)FilterSettings.FilterType.HPF:
                            // 基準フィルター式
                            filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                            // LPF用周波数
                            lpfc = -1;
                            // LPF用傾斜
                            lpsl = -1;
                            // HPF用周波数
                            hpfc = FilterSettings.GetFrequencyIndex(FC_MIN);
                            // HPF用傾斜
                            hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                            break;
                        // LPF/HPF
                        case (int)FilterSettings.FilterType.HPF_LPF:
                            // 基準フィルター式
                            filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                            // LPF用周波数
                            lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                            // LPF用傾斜
                            lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                            // HPF用周波数
                            hpfc = FilterSettings.GetFrequencyIndex(FC_MIN);
                            // HPF用傾斜
                            hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                            break;
                        default:
                            break;
                    }
                    break;
                // ウーファーch
                case SetupPage.AssignMlti.WFR:
                    // For woofers with LS_TYPE_DC (checked before LS_TYPE_OTHER), the LPF is fixed
                    // at 500 Hz whatever woofer_mode is. Here only the branch with neither bit set
                    // reads woofer_mode, while the constructor reads it in all three branches.
                    if ((ls_type & SetupPage.AssignMlti.LS_TYPE_DC) == SetupPage.AssignMlti.LS_TYPE_DC)
                    {
                        switch (filter_type)
                        {
                            // LPF
                            case (int)FilterSettings.FilterType.LPF:
                                // 使用可能な基準モデルは、Bestcone Linkwitzモデル、Butterworthモデルのみ
                                filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                // LPF用周波数
                                lpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = -1;
                                // HPF用傾斜
                                hpsl = -1;
                                // LPF-only output for a DC woofer: lpfc for 500 Hz, with hpfc and
                                // hpsl left at -1.
                                break;
                            // HPF
                            case (int)FilterSettings.FilterType.HPF:
                                // 使用可能な基準モデルは、Bestcone Linkwitzモデル、Butterworthモデルのみ
                                filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                // LPF用周波数
                                lpfc = -1;
                                // LPF用傾斜
                                lpsl = -1;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_MIN);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // The woofer HPF is at 20 Hz here, not the 80 Hz the constructor
                                // uses for its woofer default.
                                break;
                            // LPF/HPF
                            case (int)FilterSettings.FilterType.HPF_LPF:
                                // 使用可能な基準モデルは、Bestcone Linkwitzモデル、Butterworthモデルのみ
                                filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                // LPF用周波数
                                lpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_MIN);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            default:
                                break;
                        }
                    }
                    else if ((ls_type & SetupPage.AssignMlti.LS_TYPE_OTHER) == SetupPage.AssignMlti.LS_TYPE_OTHER)
                    {
                        // LS_TYPE_OTHER without LS_TYPE_DC gives the same outputs as the DC branch
                        // above: LPF at 500 Hz and HPF at 20 Hz.
                        switch (filter_type)
                        {
                            // LPF
                            case (int)FilterSettings.FilterType.LPF:
                                // 使用可能な基準モデルは、Bestcone Linkwitzモデル、Butterworthモデルのみ
                                filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                // LPF用周波数
                                lpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = -1;
                                // HPF用傾斜
                                hpsl = -1;
                                break;
                            // HPF
                            case (int)FilterSettings.FilterType.HPF:
                                // 使用可能な基準モデルは、Bestcone Linkwitzモデル、Butterworthモデルのみ
                                filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                // LPF用周波数
                                lpfc = -1;
                                // LPF用傾斜
                                lpsl = -1;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_MIN);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            // LPF/HPF
                            case (int)FilterSettings.FilterType.HPF_LPF:
                                // 使用可能な基準モデルは、Bestcone Linkwitzモデル、Butterworthモデルのみ
                                filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                // LPF用周波数
                                lpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_MIN);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Neither speaker-type bit is set. This is the only woofer branch in this
                        // method where woofer_mode changes the result.
                        switch (filter_type)
                        {
                            // LPF
                            case (int)FilterSettings.FilterType.LPF:
                                // 使用可能な基準モデルは、Bestcone Linkwitzモデル、Butterworthモデルのみ
                                filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                // LPF用周波数
                                if (woofer_mode == (int)FilterSettings.Woofer.WOOFER_LARGE)
                                {
                                    // Worked example: woofer_mode WOOFER_LARGE with filter_type
                                    // LPF gives lpfc for 3000 Hz. The same call with LS_TYPE_DC
                                    // set in ls_type gives lpfc for 500 Hz instead.
                                    lpfc = FilterSettings.GetFrequencyIndex(FC_HI);
                                }
                                else
                                {
                                    lpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                                }
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = -1;
                                // HPF用傾斜
                                hpsl = -1;
                                // With any woofer_mode other than WOOFER_LARGE, this case returns
                                // lpfc for 500 Hz, the same value the DC and OTHER branches give.
                                break;
                            // HPF
                            case (int)FilterSettings.FilterType.HPF:
                                // 使用可能な基準モデルは、Bestcone Linkwitzモデル、Butterworthモデルのみ
                                filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                // LPF用周波数
                                lpfc = -1;
                                // LPF用傾斜
                                lpsl = -1;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_MIN);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            // LPF/HPF
                            case (int)FilterSettings.FilterType.HPF_LPF:
                                // 使用可能な基準モデルは、Bestcone Linkwitzモデル、Butterworthモデルのみ
                                filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                // LPF用周波数
                                if (woofer_mode == (int)FilterSettings.Woofer.WOOFER_LARGE)
                                {
                                    // This is the same choice as the LPF case, 3000 Hz for
                                    // WOOFER_LARGE and 500 Hz otherwise, with the HPF at 20 Hz
                                    // below.
                                    lpfc = FilterSettings.GetFrequencyIndex(FC_HI);
                                }
                                else
                                {
                                    lpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                                }
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_MIN);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                // ミッドレンジch
                case SetupPage.AssignMlti.MID:
                    // Midrange outputs do not depend on ls_type: the LPF is at 3000 Hz and the HPF
                    // at 500 Hz, the same cutoffs as the constructor's midrange default.
                    switch (filter_type)
                    {
                        // LPF
                        case (int)FilterSettings.FilterType.LPF:
                            // 基準フィルター式
                            filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                            // LPF用周波数
                            lpfc = FilterSettings.GetFrequencyIndex(FC_HI);
                            // LPF用傾斜
                            lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                            // HPF用周波数
                            hpfc = -1;
                            // HPF用傾斜
                            hpsl = -1;
                            // LPF-only for a midrange returns the 3000 Hz index, with both HPF
                            // outputs at -1.
                            break;
                        // HPF
                        case (int)FilterSettings.FilterType.HPF:
                            // 基準フィルター式
                            filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                            // LPF用周波数
                            lpfc = -1;
                            // LPF用傾斜
                            lpsl = -1;
                            // HPF用周波数
                            hpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                            // HPF用傾斜
                            hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                            break;
                        // LPF/HPF
                        case (int)FilterSettings.FilterType.HPF_LPF:
                            // 基準フィルター式
                            filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                            // LPF用周波数
                            lpfc = FilterSettings.GetFrequencyIndex(FC_HI);
                            // LPF用傾斜
                            lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                            // HPF用周波数
                            hpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                            // HPF用傾斜
                            hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                            break;
                        default:
                            break;
                    }
                    break;
                // ミッドハイレンジch
                case SetupPage.AssignMlti.MH:
                    // With LS_TYPE_DC set, the mid-high channel skips both inner switches and
                    // returns -1 in every output.
                    if ((ls_type & SetupPage.AssignMlti.LS_TYPE_DC) != SetupPage.AssignMlti.LS_TYPE_DC)
                    {
                        if ((ls_type & SetupPage.AssignMlti.LS_TYPE_OTHER) == SetupPage.AssignMlti.LS_TYPE_OTHER)
                        {
                            // With or without LS_TYPE_OTHER, both inner switches give the same
                            // outputs: the LPF at 20000 Hz and the HPF at 500 Hz. The constructor,
                            // by contrast, moves the HPF to 3000 Hz when LS_TYPE_OTHER is clear.
                            switch (filter_type)
                            {
                                // LPF
                                case (int)FilterSettings.FilterType.LPF:
                                    // 基準フィルター式
                                    filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                    // LPF用周波数
                                    lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                                    // LPF用傾斜
                                    lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                    // HPF用周波数
                                    hpfc = -1;
                                    // HPF用傾斜
                                    hpsl = -1;
                                    break;
                                // HPF
                                case (int)FilterSettings.FilterType.HPF:
                                    // 基準フィルター式
                                    filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                    // LPF用周波数
                                    lpfc = -1;
                                    // LPF用傾斜
                                    lpsl = -1;
                                    // HPF用周波数
                                    hpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                                    // HPF用傾斜
                                    hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                    break;
                                // LPF/HPF
                                case (int)FilterSettings.FilterType.HPF_LPF:
                                    // 基準フィルター式
                                    filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                    // LPF用周波数
                                    lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                                    // LPF用傾斜
                                    lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                    // HPF用周波数
                                    hpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                                    // HPF用傾斜
                                    hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // These are the same values as the LS_TYPE_OTHER switch above.
                            switch (filter_type)
                            {
                                // LPF
                                case (int)FilterSettings.FilterType.LPF:
                                    // 基準フィルター式
                                    filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                    // LPF用周波数
                                    lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                                    // LPF用傾斜
                                    lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                    // HPF用周波数
                                    hpfc = -1;
                                    // HPF用傾斜
                                    hpsl = -1;
                                    break;
                                // HPF
                                case (int)FilterSettings.FilterType.HPF:
                                    // 基準フィルター式
                                    filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                    // LPF用周波数
                                    lpfc = -1;
                                    // LPF用傾斜
                                    lpsl = -1;
                                    // HPF用周波数
                                    hpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                                    // HPF用傾斜
                                    hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                    break;
                                // LPF/HPF
                                case (int)FilterSettings.FilterType.HPF_LPF:
                                    // 基準フィルター式
                                    filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                    // LPF用周波数
                                    lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                                    // LPF用傾斜
                                    lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                    // HPF用周波数
                                    hpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                                    // HPF用傾斜
                                    hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    break;
                // トゥイーターch
                case SetupPage.AssignMlti.TW:
                    // Tweeter outputs are the same in all three ls_type branches: the LPF at 20000
                    // Hz and the HPF at 3000 Hz.
                    if ((ls_type & SetupPage.AssignMlti.LS_TYPE_DC) == SetupPage.AssignMlti.LS_TYPE_DC)
                    {
                        switch (filter_type)
                        {
                            // LPF
                            case (int)FilterSettings.FilterType.LPF:
                                // 基準フィルター式
                                filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                // LPF用周波数
                                lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = -1;
                                // HPF用傾斜
                                hpsl = -1;
                                break;
                            // HPF
                            case (int)FilterSettings.FilterType.HPF:
                                // 基準フィルター式
                                filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                // LPF用周波数
                                lpfc = -1;
                                // LPF用傾斜
                                lpsl = -1;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_HI);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF-only for a tweeter returns 3000 Hz, the same cutoff the
                                // constructor's default uses.
                                break;
                            // LPF/HPF
                            case (int)FilterSettings.FilterType.HPF_LPF:
                                // 基準フィルター式
                                filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                // LPF用周波数
                                lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_HI);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            default:
                                break;
                        }
                    }
                    else if ((ls_type & SetupPage.AssignMlti.LS_TYPE_OTHER) == SetupPage.AssignMlti.LS_TYPE_OTHER)
                    {
                        switch (filter_type)
                        {
                            // LPF
                            case (int)FilterSettings.FilterType.LPF:
                                // 基準フィルター式
                                filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                // LPF用周波数
                                lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = -1;
                                // HPF用傾斜
                                hpsl = -1;
                                break;
                            // HPF
                            case (int)FilterSettings.FilterType.HPF:
                                // 基準フィルター式
                                filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                // LPF用周波数
                                lpfc = -1;
                                // LPF用傾斜
                                lpsl = -1;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_HI);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            // LPF/HPF
                            case (int)FilterSettings.FilterType.HPF_LPF:
                                // 基準フィルター式
                                filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                // LPF用周波数
                                lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_HI);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        switch (filter_type)
                        {
                            // LPF
                            case (int)FilterSettings.FilterType.LPF:
                                // 基準フィルター式
                                filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                // LPF用周波数
                                lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = -1;
                                // HPF用傾斜
                                hpsl = -1;
                                break;
                            // HPF
                            case (int)FilterSettings.FilterType.HPF:
                                // 基準フィルター式
                                filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                // LPF用周波数
                                lpfc = -1;
                                // LPF用傾斜
                                lpsl = -1;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_HI);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            // LPF/HPF
                            case (int)FilterSettings.FilterType.HPF_LPF:
                                // 基準フィルター式
                                filter_model = (int)FilterSettings.Model.MODEL_LINKWITZ;
                                // LPF用周波数
                                lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_HI);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                // 上記以外
                default:
                    // Unmatched DAC_CH values leave all five outputs at -1.
                    break;
            }

        }

        /// <summary>
        /// 引数で与えたpropertiesファイルの構成から基準フィルターのダイアログで
        /// 設定すべき基準フィルター形式に応じた値を取得する。
        /// </summary>
        /// <param name="woofer_mode">ウーファー動作モード</param>
        /// <param name="ch_type">構成パーツのチャネルタイプ</param>
        /// <param name="ls_type">構成パーツのスピーカータイプ</param>
        /// <param name="filter_type">基準フィルター形式</param>
        /// <param name="filter_model">基準フィルター式</param>
        /// <param name="lpfc">LPF用周波数(返却用)</param>
        /// <param name="hpfc">HPF用周波数(返却用)</param>
        /// <param name="lpsl">LPF用傾斜(返却用)</param>
        /// <param name="hpsl">HPF用傾斜(返却用)</param>
        public static void GetReferenceFilter(int woofer_mode, int ch_type, int ls_type, int filter_type, int filter_model,
                                           out int lpfc, out int hpfc, out int lpsl, out int hpsl)
        {
            // 返却用変数を初期化する
            lpfc = -1;
            // Returns the same lpfc, hpfc, lpsl and hpsl as the overload with an out filter_model,
            // for the same woofer_mode, ch_type, ls_type and filter_type, but returns no model.
            // The two overloads differ only in out versus value for that argument, so a call
            // written with out filter_model binds to the other one.
            hpfc = -1;
            lpsl = -1;
            hpsl = -1;

            // スルーベースch
            if ((ch_type & SetupPage.AssignMlti.MlID) == SetupPage.AssignMlti.TW_L)
            {
                // The MlID/TW_L check again comes first: the LPF at 80 Hz and the HPF at 20 Hz.
                switch (filter_type)
                {
                    // LPF
                    case (int)FilterSettings.FilterType.LPF:
                        // LPF用周波数
                        lpfc = FilterSettings.GetFrequencyIndex(FC_LO);
                        // LPF用傾斜
                        lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                        // HPF用周波数
                        hpfc = -1;
                        // HPF用傾斜
                        hpsl = -1;
                        break;
                    // HPF
                    case (int)FilterSettings.FilterType.HPF:
                        // LPF用周波数
                        lpfc = -1;
                        // LPF用傾斜
                        lpsl = -1;
                        // HPF用周波数
                        hpfc = FilterSettings.GetFrequencyIndex(FC_MIN);
                        // HPF用傾斜
                        hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                        break;
                    // LPF/HPF
                    case (int)FilterSettings.FilterType.HPF_LPF:
                        // LPF用周波数
                        lpfc = FilterSettings.GetFrequencyIndex(FC_LO);
                        // LPF用傾斜
                        lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                        // HPF用周波数
                        hpfc = FilterSettings.GetFrequencyIndex(FC_MIN);
                        // HPF用傾斜
                        hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                        break;
                    default:
                        break;
                }
                // Returning keeps the DAC_CH switch from overwriting the outputs.
                return;
            }

            // Same DAC_CH branching and cutoffs as the other overload; unmatched codes or filter
            // types return -1.
            switch ((ch_type & SetupPage.AssignMlti.DAC_CH))
            {
                // フルレンジch
                case SetupPage.AssignMlti.FULL:
                    // Full-range: the LPF at 20000 Hz and the HPF at 20 Hz.
                    switch (filter_type)
                    {
                        // LPF
                        case (int)FilterSettings.FilterType.LPF:
                            // LPF用周波数
                            lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                            // LPF用傾斜
                            lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                            // HPF用周波数
                            hpfc = -1;
                            // HPF用傾斜
                            hpsl = -1;
                            break;
                        // HPF
                        case (int)FilterSettings.FilterType.HPF:
                            // LPF用周波数
                            lpfc = -1;
                            // LPF用傾斜
                            lpsl = -1;
                            // HPF用周波数
                            hpfc = FilterSettings.GetFrequencyIndex(FC_MIN);
                            // HPF用傾斜
                            hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                            break;
                        // LPF/HPF
                        case (int)FilterSettings.FilterType.HPF_LPF:
                            // LPF用周波数
                            lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                            // LPF用傾斜
                            lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                            // HPF用周波数
                            hpfc = FilterSettings.GetFrequencyIndex(FC_MIN);
                            // HPF用傾斜
                            hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                            break;
                        default:
                            break;
                    }
                    break;
                // ウーファーch
                case SetupPage.AssignMlti.WFR:
                    // Woofer with LS_TYPE_DC: the LPF is fixed at 500 Hz regardless of
                    // woofer_mode, and the HPF is at 20 Hz.
                    if ((ls_type & SetupPage.AssignMlti.LS_TYPE_DC) == SetupPage.AssignMlti.LS_TYPE_DC)
                    {
                        switch (filter_type)
                        {
                            // LPF
                            case (int)FilterSettings.FilterType.LPF:
                                // LPF用周波数
                                lpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = -1;
                                // HPF用傾斜
                                hpsl = -1;
                                break;
                            // HPF
                            case (int)FilterSettings.FilterType.HPF:
                                // LPF用周波数
                                lpfc = -1;
                                // LPF用傾斜
                                lpsl = -1;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_MIN);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            // LPF/HPF
                            case (int)FilterSettings.FilterType.HPF_LPF:
                                // LPF用周波数
                                lpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_MIN);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            default:
                                break;
                        }
                    }
                    else if ((ls_type & SetupPage.AssignMlti.LS_TYPE_OTHER) == SetupPage.AssignMlti.LS_TYPE_OTHER)
                    {
                        // Woofer with LS_TYPE_OTHER only: the same outputs as the DC branch.
                        switch (filter_type)
                        {
                            // LPF
                            case (int)FilterSettings.FilterType.LPF:
                                // LPF用周波数
                                lpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = -1;
                                // HPF用傾斜
                                hpsl = -1;
                                break;
                            // HPF
                            case (int)FilterSettings.FilterType.HPF:
                                // LPF用周波数
                                lpfc = -1;
                                // LPF用傾斜
                                lpsl = -1;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_MIN);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            // LPF/HPF
                            case (int)FilterSettings.FilterType.HPF_LPF:
                                // LPF用周波数
                                lpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_MIN);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Neither bit is set, so the LPF cutoff follows woofer_mode.
                        switch (filter_type)
                        {
                            // LPF
                            case (int)FilterSettings.FilterType.LPF:
                                // LPF用周波数
                                if (woofer_mode == (int)FilterSettings.Woofer.WOOFER_LARGE)
                                {
                                    // WOOFER_LARGE selects 3000 Hz; any other woofer_mode selects
                                    // 500 Hz.
                                    lpfc = FilterSettings.GetFrequencyIndex(FC_HI);
                                }
                                else
                                {
                                    lpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                                }
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = -1;
                                // HPF用傾斜
                                hpsl = -1;
                                break;
                            // HPF
                            case (int)FilterSettings.FilterType.HPF:
                                // LPF用周波数
                                lpfc = -1;
                                // LPF用傾斜
                                lpsl = -1;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_MIN);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            // LPF/HPF
                            case (int)FilterSettings.FilterType.HPF_LPF:
                                // LPF用周波数
                                if (woofer_mode == (int)FilterSettings.Woofer.WOOFER_LARGE)
                                {
                                    lpfc = FilterSettings.GetFrequencyIndex(FC_HI);
                                }
                                else
                                {
                                    lpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                                }
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_MIN);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                    // ミッドレンジch
                case SetupPage.AssignMlti.MID:
                    // Midrange: the LPF at 3000 Hz and the HPF at 500 Hz, independent of ls_type.
                    switch (filter_type)
                    {
                        // LPF
                        case (int)FilterSettings.FilterType.LPF:
                            // LPF用周波数
                            lpfc = FilterSettings.GetFrequencyIndex(FC_HI);
                            // LPF用傾斜
                            lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                            // HPF用周波数
                            hpfc = -1;
                            // HPF用傾斜
                            hpsl = -1;
                            break;
                        // HPF
                        case (int)FilterSettings.FilterType.HPF:
                            // LPF用周波数
                            lpfc = -1;
                            // LPF用傾斜
                            lpsl = -1;
                            // HPF用周波数
                            hpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                            // HPF用傾斜
                            hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                            break;
                        // LPF/HPF
                        case (int)FilterSettings.FilterType.HPF_LPF:
                            // LPF用周波数
                            lpfc = FilterSettings.GetFrequencyIndex(FC_HI);
                            // LPF用傾斜
                            lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                            // HPF用周波数
                            hpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                            // HPF用傾斜
                            hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                            break;
                        default:
                            break;
                    }
                    break;
                // ミッドハイレンジch
                case SetupPage.AssignMlti.MH:
                    // Mid-high with LS_TYPE_DC set returns -1 in every output. Otherwise both
                    // inner branches give the LPF at 20000 Hz and the HPF at 500 Hz.
                    if ((ls_type & SetupPage.AssignMlti.LS_TYPE_DC) != SetupPage.AssignMlti.LS_TYPE_DC)
                    {
                        if ((ls_type & SetupPage.AssignMlti.LS_TYPE_OTHER) == SetupPage.AssignMlti.LS_TYPE_OTHER)
                        {
                            switch (filter_type)
                            {
                                // LPF
                                case (int)FilterSettings.FilterType.LPF:
                                    // LPF用周波数
                                    lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                                    // LPF用傾斜
                                    lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                    // HPF用周波数
                                    hpfc = -1;
                                    // HPF用傾斜
                                    hpsl = -1;
                                    break;
                                // HPF
                                case (int)FilterSettings.FilterType.HPF:
                                    // LPF用周波数
                                    lpfc = -1;
                                    // LPF用傾斜
                                    lpsl = -1;
                                    // HPF用周波数
                                    hpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                                    // HPF用傾斜
                                    hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                    break;
                                // LPF/HPF
                                case (int)FilterSettings.FilterType.HPF_LPF:
                                    // LPF用周波数
                                    lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                                    // LPF用傾斜
                                    lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                    // HPF用周波数
                                    hpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                                    // HPF用傾斜
                                    hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            switch (filter_type)
                            {
                                // LPF
                                case (int)FilterSettings.FilterType.LPF:
                                    // LPF用周波数
                                    lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                                    // LPF用傾斜
                                    lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                    // HPF用周波数
                                    hpfc = -1;
                                    // HPF用傾斜
                                    hpsl = -1;
                                    break;
                                // HPF
                                case (int)FilterSettings.FilterType.HPF:
                                    // LPF用周波数
                                    lpfc = -1;
                                    // LPF用傾斜
                                    lpsl = -1;
                                    // HPF用周波数
                                    hpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                                    // HPF用傾斜
                                    hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                    break;
                                // LPF/HPF
                                case (int)FilterSettings.FilterType.HPF_LPF:
                                    // LPF用周波数
                                    lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                                    // LPF用傾斜
                                    lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                    // HPF用周波数
                                    hpfc = FilterSettings.GetFrequencyIndex(FC_MD);
                                    // HPF用傾斜
                                    hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    break;
                // トゥイーターch
                case SetupPage.AssignMlti.TW:
                    // Tweeter: the LPF at 20000 Hz and the HPF at 3000 Hz in every ls_type branch.
                    if ((ls_type & SetupPage.AssignMlti.LS_TYPE_DC) == SetupPage.AssignMlti.LS_TYPE_DC)
                    {
                        switch (filter_type)
                        {
                            // LPF
                            case (int)FilterSettings.FilterType.LPF:
                                // LPF用周波数
                                lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = -1;
                                // HPF用傾斜
                                hpsl = -1;
                                break;
                            // HPF
                            case (int)FilterSettings.FilterType.HPF:
                                // LPF用周波数
                                lpfc = -1;
                                // LPF用傾斜
                                lpsl = -1;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_HI);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            // LPF/HPF
                            case (int)FilterSettings.FilterType.HPF_LPF:
                                // LPF用周波数
                                lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_HI);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            default:
                                break;
                        }
                    }
                    else if ((ls_type & SetupPage.AssignMlti.LS_TYPE_OTHER) == SetupPage.AssignMlti.LS_TYPE_OTHER)
                    {
                        switch (filter_type)
                        {
                            // LPF
                            case (int)FilterSettings.FilterType.LPF:
                                // LPF用周波数
                                lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = -1;
                                // HPF用傾斜
                                hpsl = -1;
                                break;
                            // HPF
                            case (int)FilterSettings.FilterType.HPF:
                                // LPF用周波数
                                lpfc = -1;
                                // LPF用傾斜
                                lpsl = -1;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_HI);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            // LPF/HPF
                            case (int)FilterSettings.FilterType.HPF_LPF:
                                // LPF用周波数
                                lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_HI);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        switch (filter_type)
                        {
                            // LPF
                            case (int)FilterSettings.FilterType.LPF:
                                // LPF用周波数
                                lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = -1;
                                // HPF用傾斜
                                hpsl = -1;
                                break;
                            // HPF
                            case (int)FilterSettings.FilterType.HPF:
                                // LPF用周波数
                                lpfc = -1;
                                // LPF用傾斜
                                lpsl = -1;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_HI);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            // LPF/HPF
                            case (int)FilterSettings.FilterType.HPF_LPF:
                                // LPF用周波数
                                lpfc = FilterSettings.GetFrequencyIndex(FC_MAX);
                                // LPF用傾斜
                                lpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                // HPF用周波数
                                hpfc = FilterSettings.GetFrequencyIndex(FC_HI);
                                // HPF用傾斜
                                hpsl = (int)FilterSettings.Slope.SLOPE_12dB;
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                // 上記以外
                default:
                    // Unmatched DAC_CH values return -1 throughout.
                    break;
            }
        }

        /// <summary>
        /// Turns one set of filter settings into two coefficient arrays by calling
        /// FilterSynth.CalculateIntermediateVariables once for the LPF section (lp_abc) and once
        /// for the HPF section (hp_abc). type decides which section is active. An inactive section
        /// is still computed, with bypass true and cutoff 0.0, so both out arrays receive a result.
        /// lpfc and hpfc are indices into FilterSettings.filter_frequencies and must be valid for
        /// any section that type activates.
        /// </summary>
        public static void CalculateParameters(int type, int model, int lpfc, int lpsl, int hpfc, int hpsl, bool invert_phase, out float[] lp_abc, out float[] hp_abc)
        {
            // synth_type, bypass and cutoff are shared by both calls. bypass and cutoff are set
            // for the LPF call, then overwritten for the HPF call, so each call must follow its
            // own block.
            int synth_type;
            bool bypass;
            double cutoff;

            // Only MODEL_BUTTERWORTH selects the butterworth synthesis. Every other model value,
            // including NOT_SET and MODEL_LINKWITZ, falls to linkwitz_riley, and the same
            // synth_type is used for both sections.
            if (model == (int)FilterSettings.Model.MODEL_BUTTERWORTH)
            {
                synth_type = (int)FilterPassTrasposedDirect2.filter_type_e.butterworth;
            }
            else
            {
                synth_type = (int)FilterPassTrasposedDirect2.filter_type_e.linkwitz_riley;
            }

            // The order passed to the synthesizer is the slope value plus one; a slope of -1 gives
            // order 0. In the LPF, HPF and HPF_LPF results the constructor and GetReferenceFilter
            // produce, a -1 slope belongs only to a section the type bypasses below.
            int lp_order = lpsl + 1;
            int hp_order = hpsl + 1;

            // NONE and HPF turn the LPF off: bypass is set, cutoff is forced to 0.0, and lpfc is
            // not read. A -1 lpfc from an HPF-only setting therefore never indexes
            // filter_frequencies.
            if (type == (int)FilterSettings.FilterType.NONE || type == (int)FilterSettings.FilterType.HPF)
            {
                bypass = true;
                cutoff = 0.0;
            }
            else
            {
                bypass = false;
                // LPF and HPF_LPF read the LPF cutoff from the table at index lpfc, so lpfc must
                // be a valid index into filter_frequencies on this path.
                cutoff = FilterSettings.filter_frequencies[lpfc];
            }

            // The second argument is true for this call and false for the HPF call. invert_phase
            // is passed only here; the HPF call passes false in that position. The remaining
            // literal arguments are the same in both calls.
            lp_abc = FilterPassTrasposedDirect2.FilterSynth.CalculateIntermediateVariables(synth_type, true, lp_order, cutoff, 48000.0, bypass, invert_phase, false, 0.0, 0.707);

            // The HPF check mirrors the LPF one: NONE and LPF bypass the HPF, so only HPF and
            // HPF_LPF read hpfc.
            if (type == (int)FilterSettings.FilterType.NONE || type == (int)FilterSettings.FilterType.LPF)
            {
                bypass = true;
                cutoff = 0.0;
            }
            else
            {
                bypass = false;
                // Worked example: type HPF_LPF with hpfc from GetFrequencyIndex(80.0f) reads the
                // table value at that index, and that value is the cutoff handed to the HPF
                // synthesis. An HPF type with lpfc -1 reaches this line with the LPF already
                // bypassed.
                cutoff = FilterSettings.filter_frequencies[hpfc];
            }

            // The HPF coefficients use the same synth_type as the LPF call and pass false in the
            // phase position, whatever invert_phase holds.
            hp_abc = FilterPassTrasposedDirect2.FilterSynth.CalculateIntermediateVariables(synth_type, false, hp_order, cutoff, 48000.0, bypass, false, false, 0.0, 0.707);
        }
    }
}
