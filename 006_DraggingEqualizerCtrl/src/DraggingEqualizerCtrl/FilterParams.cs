/*
 * Plain holder of equalizer settings: filter type and model codes, low-pass and high-pass cutoffs
 * with orders, and a phase-inversion flag. All are public fields with no validation.
 */
namespace DraggingEqualizerCtrl
{
    /// <summary>
    /// お絵かきチックなイコライザのパラメータ
    /// </summary>
    public class FilterParams
    {
        //フィルタタイプ（ピーク／シェルビング）
        public int FilterType;
        //フィルタモデル
        public int FilterModel;

        //ローパス
        public double LPFc;
        public int LPOrd;
        //ハイパス
        public double HPFc;
        public int HPOrd;

        //位相反転
        public bool InvertPhase;

        public FilterParams()
    {
            FilterType = 0;
            // The model starts at -1, while the cutoffs and orders start at 0.
            FilterModel = -1;
            LPFc = 0;
            HPFc = 0;
            LPOrd = 0;
            HPOrd = 0;
            InvertPhase = false;
        }
    }
}
