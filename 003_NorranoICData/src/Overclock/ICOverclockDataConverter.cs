/*
 * Converts overclock tuning records between four forms: raw tuning config data with value ranges,
 * control config data whose indices select from a list of display strings, flat save records, and
 * profile records. The ToControlConfigData family turns each tuning record into Parameters strings
 * plus Current, Default and Active indices, picking a translator by SpecialString, type and flags.
 * ConvertToSaveTunningConfigData walks the same ranges again to turn a chosen index back into a
 * raw value. RenewControlConfigData and ToConfigData write loaded values back into existing lists,
 * matched by ApplicationId. The class keeps no per-instance state, so each method works only on
 * the lists passed in, and most output lists are cleared before they are filled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Norrano.IC.Data.Overclock
{
    /// <summary>
    /// Protected virtual translators let a subclass change how one kind of tuning record becomes
    /// display strings, while the public entry points keep their filtering and clearing rules.
    /// </summary>
    public class ICOverclockDataConverter
    {
        /// <summary>
        /// Created on the first read of Instance, with no locking. The class has no other fields,
        /// so a second instance, whether from a race or from the public default constructor,
        /// behaves the same.
        /// </summary>
        private static ICOverclockDataConverter m_instance = null;
        public static ICOverclockDataConverter Instance
        {
            get { return m_instance ?? (m_instance = new ICOverclockDataConverter()); }
        }

        /// <summary>
        /// Shown instead of a step whose value is exactly zero when the record's IsAutoOption is
        /// set, in the DVID and formula translators.
        /// </summary>
        protected const string STR_OPTION_AUTO = "Auto";
        /// <summary>
        /// Compared against ICFindData.IndexOf results to mean the ApplicationId was not found in
        /// the searched list.
        /// </summary>
        private const Int32 VAL_DATANOTFOUND = -1;

        /// <summary>
        /// Builds one control record per tuning record, in source order, each from a fresh
        /// ICControlConfigData so the translators start with an empty Parameters list.
        /// </summary>
        public void ToControlConfigData(ref List<ICTuningConfigData> pSrcDatas, ref ObservableCollection<ICControlConfigData> pDestDatas)
        {
            if (pDestDatas == null) { return; }
            // The output is cleared before the source is checked, so a null or empty source leaves
            // it empty rather than holding stale rows. A null output ends the call before anything
            // else happens.
            if (pDestDatas.Count > 0) { pDestDatas.Clear(); }

            if (pSrcDatas == null) { return; }
            if (pSrcDatas.Count == 0) { return; }

            foreach (var item in pSrcDatas)
            {
                ICControlConfigData destData = new ICControlConfigData();
                var srcData = item; //srcData不能存取ref 傳值需另外設定變數使用

                // A non-empty SpecialString marks a named-option record whose indices come from
                // range lookup. Otherwise the numeric translators build the option strings from
                // the ranges themselves.
                if (item.SpecialString != null && item.SpecialString.Length > 0)
                {
                    this.TranslateSpecialString2ConfigData(ref srcData, ref destData);
                }
                else
                {
                    this.TranslateNumeric2ConfigData(ref srcData, ref destData);
                }
                pDestDatas.Add(destData);
            }
        }
        /// <summary>
        /// Same conversion as the ObservableCollection overload. RenewControlConfigData uses this
        /// one to build a throwaway list that it only reads indices from.
        /// </summary>
        public void ToControlConfigData(ref List<ICTuningConfigData> pSrcDatas, ref List<ICControlConfigData> pDestDatas)
        {
            if (pDestDatas == null) { return; }
            if (pDestDatas.Count > 0) { pDestDatas.Clear(); }

            if (pSrcDatas == null) { return; }
            if (pSrcDatas.Count == 0) { return; }

            foreach (var item in pSrcDatas)
            {
                ICControlConfigData destData = new ICControlConfigData();
                var srcData = item; //srcData不能存取ref 傳值需另外設定變數使用

                if (item.SpecialString != null && item.SpecialString.Length > 0)
                {
                    this.TranslateSpecialString2ConfigData(ref srcData, ref destData);
                }
                else
                {
                    this.TranslateNumeric2ConfigData(ref srcData, ref destData);
                }
                pDestDatas.Add(destData);
            }
        }

        /// <summary>
        /// Like ToControlConfigData, but keeps only records that pass an ApplicationId test written
        /// as &gt;=, so an equal id is included: a target of 0x10 keeps 0x10 and 0x11 and drops
        /// 0x0F.
        /// </summary>
        public void ToControlConfigDataWhereApplicationIdGreatThan(ref List<ICTuningConfigData> pSrcDatas, ref List<ICControlConfigData> pDestDatas, Int32 targetApplicationId)
        {
            if (pDestDatas == null) { return; }
            if (pDestDatas.Count > 0) { pDestDatas.Clear(); }

            if (pSrcDatas == null) { return; }
            if (pSrcDatas.Count == 0) { return; }

            foreach (var item in pSrcDatas)
            {
                // Records that fail the id test are skipped without a placeholder, so output
                // positions no longer match source positions.
                if (item.ApplicationId >= targetApplicationId)
                {
                    ICControlConfigData destData = new ICControlConfigData();
                    var srcData = item; //srcData不能存取ref 傳值需另外設定變數使用

                    if (item.SpecialString != null && item.SpecialString.Length > 0)
                    {
                        this.TranslateSpecialString2ConfigData(ref srcData, ref destData);
                    }
                    else
                    {
                        this.TranslateNumeric2ConfigData(ref srcData, ref destData);
                    }
                    pDestDatas.Add(destData);
                }
            }
        }

        /// <summary>
        /// Converts one record into pDestData without clearing it first. The translators append to
        /// pDestData.Parameters, so the caller must pass an object with an empty list; otherwise
        /// old and new options mix and the index lookup searches the combined list.
        /// </summary>
        public void ToControlConfigData(ref ICTuningConfigData pSrcData, ref ICControlConfigData pDestData)
        {
            if (pSrcData.SpecialString != null && pSrcData.SpecialString.Length > 0)
            {
                this.TranslateSpecialString2ConfigData(ref pSrcData, ref pDestData);
            }
            else
            {
                this.TranslateNumeric2ConfigData(ref pSrcData, ref pDestData);
            }
        }

        /// <summary>
        /// Convenience form that honours IsEditable, skips unchanged entries and sets each saved
        /// item's ActiveIndex to its CurrentIndex. A second call straight after therefore saves
        /// only the still-editable OC_Cores entries and entries with a non-zero
        /// ApplicationId4Relative.
        /// </summary>
        public void ToSaveTunningConfigData(ref List<ICTuningConfigData> pSrcDatas1, ref List<ICControlConfigData> pSrcDatas2, ref List<ICSaveTunningConfigData> pSaveTunningConfigDatas)
        {
            this.ToSaveTunningConfigData(ref pSrcDatas1, ref pSrcDatas2, false, false, ref pSaveTunningConfigDatas, true);
        }

        /// <summary>
        /// 把兩個Source Parameters資料轉換成Save資料
        /// </summary>
        /// <param name="sourceDatas1">Source Parameters Data</param>
        /// <param name="sourceDatas2">Source Parameters Data</param>
        /// <param name="bIgnoreIsEditable">是否忽略IsEditable來判斷是否轉換</param>
        /// <param name="bIgnoreCompareActiveAndCurrentIndex">是否忽略ActiveIndex == CurrentIndex</param>
        /// <param name="pSaveTunningConfigDatas">轉換結果儲存到這變數裏</param>
        /// <param name="bChangeActiveIndex">是否要把ActiveIndex改等於CurrentIndex</param>
        public void ToSaveTunningConfigData(ref List<ICTuningConfigData> sourceDatas1, ref List<ICControlConfigData> sourceDatas2, bool bIgnoreIsEditable, bool bIgnoreCompareActiveAndCurrentIndex, ref List<ICSaveTunningConfigData> pSaveTunningConfigDatas, bool bChangeActiveIndex)
        {
            // The source checks come before the output is cleared, so when either source list is
            // null or empty, pSaveTunningConfigDatas keeps whatever it held before the call.
            if (sourceDatas1 == null || sourceDatas1.Count == 0) { return; }
            if (sourceDatas2 == null || sourceDatas2.Count == 0) { return; }
            if (pSaveTunningConfigDatas == null) { return; }
            if (pSaveTunningConfigDatas.Count > 0) { pSaveTunningConfigDatas.Clear(); }

            try
            {
                // Any exception from the conversion, such as an index past the end of a sorted
                // frequency list, is caught here. The catch empties the output so the caller never
                // sees a partial list, and the exception is not passed on.
                this.ConvertToSaveTunningConfigData(ref sourceDatas1, ref sourceDatas2, bIgnoreIsEditable, bIgnoreCompareActiveAndCurrentIndex, ref pSaveTunningConfigDatas, bChangeActiveIndex);
            }
            catch
            {
                if (pSaveTunningConfigDatas.Count > 0) { pSaveTunningConfigDatas.Clear(); }
            }
        }

        /// <summary>
        /// Builds save records straight from raw tuning values rather than from control indices.
        /// With the default flags, only editable records with a pending change pass.
        /// </summary>
        public void ToSaveTunningConfigData(ref List<ICTuningConfigData> pSrcDatas, ref List<ICSaveTunningConfigData> pDestDatas)
        {
            this.ToSaveTunningConfigData(ref pSrcDatas, ref pDestDatas, false, false);
        }
        public void ToSaveTunningConfigData(ref List<ICTuningConfigData> pSrcDatas, ref List<ICSaveTunningConfigData> pDestDatas, bool bIgnoreIsEditable, bool bIgnoreCompareActiveAndCurrentIndex)
        {
            if (pDestDatas == null) { return; }
            if (pDestDatas.Count > 0) { pDestDatas.Clear(); }

            if (pSrcDatas == null) { return; }
            if (pSrcDatas.Count == 0) { return; }

            foreach (var item in pSrcDatas)
            {
                if (bIgnoreIsEditable == false && item.IsEditable == false) { continue; }

                // OC_Cores and OC_Voltage records are kept even when ActiveValue equals
                // CurrentValue. For other types an unchanged value is dropped unless
                // bIgnoreCompareActiveAndCurrentIndex is set.
                if (item.Type != ICTuningConfigDataType.OC_Cores &&
                    item.Type != ICTuningConfigDataType.OC_Voltage &&
                    bIgnoreCompareActiveAndCurrentIndex == false && item.ActiveValue == item.CurrentValue)
                {
                    continue;
                }

                // Rejects a record whose current or active value lies below the first range's
                // BaseValue or above the last range's MaximumValue; gaps between ranges are not
                // checked. With ranges 100..200 and 300..400, a CurrentValue of 250 is kept and
                // 450 is dropped. A record with no ranges skips this check.
                if (item.ValueRanges.Count > 0)
                {
                    if (item.CurrentValue < item.ValueRanges[0].BaseValue) { continue; }
                    if (item.CurrentValue > item.ValueRanges[item.ValueRanges.Count - 1].MaximumValue) { continue; }
                    if (item.ActiveValue < item.ValueRanges[0].BaseValue) { continue; }
                    if (item.ActiveValue > item.ValueRanges[item.ValueRanges.Count - 1].MaximumValue) { continue; }
                }

                // Only the four fields the save format carries are copied; ActiveValue is not part
                // of a save record.
                pDestDatas.Add(new ICSaveTunningConfigData()
                {
                    ApplicationId = item.ApplicationId,
                    Type = item.Type,
                    CurrentValue = item.CurrentValue,
                    IsEditable = item.IsEditable
                });
            }
        }

        public void ToSaveTunningConfigData(ref List<ICOverclockProfileData> pSrcDatas, ref List<ICSaveTunningConfigData> pDestDatas)
        {
            this.ToSaveTunningConfigData(ref pSrcDatas, ref pDestDatas, false); //內部呼叫的wrapper function
        }
        /// <summary>
        /// Profile records have no active value, so IsEditable is the only filter. Every other
        /// profile record is copied as is and in order.
        /// </summary>
        public void ToSaveTunningConfigData(ref List<ICOverclockProfileData> pSrcDatas, ref List<ICSaveTunningConfigData> pDestDatas, Boolean bIgnoreIsEditable)
        {
            if (pDestDatas == null) { return; }
            if (pDestDatas.Count > 0) { pDestDatas.Clear(); }

            if (pSrcDatas == null) { return; }
            if (pSrcDatas.Count == 0) { return; }

            foreach (var item in pSrcDatas)
            {
                if (bIgnoreIsEditable == false && item.IsEditable == false) { continue; }

                pDestDatas.Add(new ICSaveTunningConfigData()
                {
                    ApplicationId = item.ApplicationId,
                    Type = item.Type,
                    CurrentValue = item.CurrentValue,
                    IsEditable = item.IsEditable
                });
            }
        }

        /// <summary>
        /// Copies ApplicationId, CurrentValue and Type one for one, in source order. IsEditable is
        /// not copied, so each profile record keeps the profile type's own initial IsEditable.
        /// </summary>
        public void ToProfileData(ref List<ICTuningConfigData> pSrcDatas, ref List<ICOverclockProfileData> pDestDatas)
        {
            //只轉換CurrentValue
            //在儲存OC Profile時,OC Profile對於ApplicationId的順序要和OC資料的順序一樣!
            if (pDestDatas == null) { return; }
            if (pDestDatas.Count > 0) { pDestDatas.Clear(); }

            if (pSrcDatas == null) { return; }
            if (pSrcDatas.Count == 0) { return; }

            foreach (var item in pSrcDatas)
            {
                pDestDatas.Add(new ICOverclockProfileData()
                {
                    ApplicationId = item.ApplicationId,
                    CurrentValue = item.CurrentValue,
                    Type = item.Type
                });
            }
        }

        /// <summary>
        /// Same as the tuning overload but also carries IsEditable, so a save list can become a
        /// profile without losing which entries were editable.
        /// </summary>
        public void ToProfileData(ref List<ICSaveTunningConfigData> pSrcDatas, ref List<ICOverclockProfileData> pDestDatas)
        {
            //只轉換CurrentValue
            //在儲存OC Profile時,OC Profile對於ApplicationId的順序要和OC資料的順序一樣!
            if (pDestDatas == null) { return; }
            if (pDestDatas.Count > 0) { pDestDatas.Clear(); }

            if (pSrcDatas == null) { return; }
            if (pSrcDatas.Count == 0) { return; }

            foreach (var item in pSrcDatas)
            {
                pDestDatas.Add(new ICOverclockProfileData()
                {
                    ApplicationId = item.ApplicationId,
                    CurrentValue = item.CurrentValue,
                    Type = item.Type,
                    IsEditable = item.IsEditable
                });
            }
        }


        //注意!!  此Function沒有更新IsEditable
        //原先，IsEditable如果開啟則會自動關閉
        //修改後的ICOverclockDataConverter經由Soft3App測試，沒有發生問題
        //因此實作另一個function: ToConfigData，提供以下兩項功能
        //Function名稱: ToConfigData
        //輸入: {
        //  ICOverclockProfileData的陣列
        //  ICTuningConfig的陣列
        //  bool 是否更新CurrentValue, false則是更新ActiveValue
        //  bool 是否更新IsEditable}
        //輸出: 無
        public void ToConfigData(ref List<ICOverclockProfileData> pSrcDatas, ref List<ICTuningConfigData> pDestDatas)
        {
            // With this overload, profile values land in ActiveValue and CurrentValue is left
            // unchanged.
            this.ToConfigData(ref pSrcDatas, ref pDestDatas, false);
        }
        /// <summary>
        /// For each profile record, finds the first tuning record with the same ApplicationId and
        /// writes the profile's CurrentValue into either CurrentValue or ActiveValue. The break
        /// stops at that first match, so a repeated id in pDestDatas is updated only once. If
        /// pSrcDatas repeats an id, the later record wins, and profile records with no match are
        /// ignored.
        /// </summary>
        public void ToConfigData(ref List<ICOverclockProfileData> pSrcDatas, ref List<ICTuningConfigData> pDestDatas, Boolean bUpdateCurrentValue)
        {
            if (pSrcDatas == null) { return; }
            if (pSrcDatas.Count == 0) { return; }

            if (pDestDatas == null) { return; }
            if (pDestDatas.Count == 0) { return; }

            foreach (var itemSrc in pSrcDatas)
            {
                foreach (var itemDest in pDestDatas)
                {
                    if (itemSrc.ApplicationId != itemDest.ApplicationId) { continue; } //不是目前偵測到的ApplicationId!

                    if (bUpdateCurrentValue == true)
                    {
                        itemDest.CurrentValue = itemSrc.CurrentValue;
                    }
                    else
                    {
                        itemDest.ActiveValue = itemSrc.CurrentValue;
                    }
                    break;
                }
            }
        }

        //注意!!  新增此Function 可更新IsEditable
        //Function名稱: ToConfigData
        //輸入: {
        //  ICOverclockProfileData的陣列
        //  ICTuningConfig的陣列
        //  bool 是否更新CurrentValue, false則是更新ActiveValue
        //  bool 是否更新IsEditable}
        //輸出: 無
        public void ToConfigData(ref List<ICOverclockProfileData> pSrcDatas, ref List<ICTuningConfigData> pDestDatas, Boolean bUpdateCurrentValue, Boolean bUpdateIsEditable)
        {
            if (pSrcDatas == null) { return; }
            if (pSrcDatas.Count == 0) { return; }

            if (pDestDatas == null) { return; }
            if (pDestDatas.Count == 0) { return; }

            foreach (var itemSrc in pSrcDatas)
            {
                foreach (var itemDest in pDestDatas)
                {
                    if (itemSrc.ApplicationId != itemDest.ApplicationId) { continue; } //不是目前偵測到的ApplicationId!

                    if (bUpdateCurrentValue == true)
                    {
                        itemDest.CurrentValue = itemSrc.CurrentValue;
                    }
                    else
                    {
                        itemDest.ActiveValue = itemSrc.CurrentValue;
                    }

                    // IsEditable is copied only when bUpdateIsEditable is set. Either way the
                    // inner loop stops at the first ApplicationId match.
                    if (bUpdateIsEditable == false) { break; }

                    itemDest.IsEditable = itemSrc.IsEditable;
                    break;
                }
            }
        }

        /// <summary>
        /// 把Slider範圍的值換算為可以顯示的字串
        /// </summary>
        /// <param name="sourceConfigData">來源的數值資料</param>
        /// <param name="sourceMultiple">數值的倍率 傳入0時以1倍計算</param>
        /// <param name="pNewParameters">顯示給軟體使用的數值資料 依精度與倍率換算 有單位時會附加單位</param>
        public void ToParameters(ref ICTuningConfigData sourceConfigData, float sourceMultiple, ref ObservableCollection<string> pNewParameters)
        {
            float sourceMultipleTemp = 0f;
            string newParameter = string.Empty;

            //1.傳入值的正確性檢查
            float newValue = 0f;
            float tempPrecision = 0f;

            // Nothing happens for a null record or one with no ranges. pNewParameters is cleared
            // only after those checks and its own null check pass, so in those cases it keeps its
            // old contents.
            if (sourceConfigData == null) { return; }
            if (sourceConfigData.ValueRanges.Count == 0) { return; }

            if (pNewParameters == null) { return; }
            if (pNewParameters.Count > 0) { pNewParameters.Clear(); }

            // A multiple of 0 would turn every option into 0, so it is treated as 1. Any other
            // value, including a negative one, scales the displayed numbers as given.
            sourceMultipleTemp = sourceMultiple;
            if (sourceMultipleTemp == 0f)
            {
                sourceMultipleTemp = 1f;
            }

            //1.one by one check
            foreach (var itemValueRanges in sourceConfigData.ValueRanges)
            {
                // A range whose BaseValue and MaximumValue are both 0 produces no option and takes
                // no position. The translators and RetrieveCurrentValue4Common use the same skip
                // rule, so option positions line up with the indices they read back.
                if (itemValueRanges.BaseValue == itemValueRanges.MaximumValue && itemValueRanges.BaseValue == 0) { continue; }

                // A Precision of 0 would divide by zero, so it counts as 1 and raw values are
                // shown unscaled.
                tempPrecision = (float)(itemValueRanges.Precision == 0 ? 1 : itemValueRanges.Precision);

                // A range with no Increment, or whose BaseValue equals its MaximumValue, gives
                // exactly one option: BaseValue / precision × multiple. For BaseValue 1200,
                // Precision 100, multiple 1 and Unit "x", this gives "12 x". A BaseValue of 0
                // shows as 0.
                if (itemValueRanges.Increment == 0 || itemValueRanges.BaseValue == itemValueRanges.MaximumValue)
                {
                    newValue = 0;
                    if (itemValueRanges.BaseValue > 0)
                    {
                        newValue = ICEasyUnsignedValueConvert.ToSingle(itemValueRanges.BaseValue);
                        newValue = (float)(newValue / tempPrecision);

                        //乘上Multiple
                        newValue *= sourceMultipleTemp;
                    }

                    if (sourceConfigData.Unit != null && sourceConfigData.Unit.Length > 0)
                    {
                        // Numbers are formatted with the current culture, and the unit follows
                        // after one space.
                        newParameter = string.Format("{0} {1}", newValue, sourceConfigData.Unit);
                    }
                    else
                    {
                        newParameter = newValue.ToString();
                    }
                    pNewParameters.Add(newParameter);
                }
                else
                {
                    float minV = ICEasyUnsignedValueConvert.ToSingle(itemValueRanges.BaseValue);
                    float maxV = ICEasyUnsignedValueConvert.ToSingle(itemValueRanges.MaximumValue);
                    // Every step from BaseValue up to and including MaximumValue becomes an
                    // option. With BaseValue 800, Increment 100, MaximumValue 1000, Precision 100,
                    // multiple 2 and no Unit, the options are "16", "18" and "20".
                    for (float i = minV; i <= maxV; i += itemValueRanges.Increment)
                    {
                        newValue = 0;
                        // Leaving a zero step at 0, instead of dividing and scaling it, means a
                        // negative multiple cannot turn it into negative zero.
                        if (i != 0)
                        {
                            newValue = (float)(i / tempPrecision);
                            //乘上Multiple
                            newValue *= sourceMultipleTemp;
                        }

                        if (sourceConfigData.Unit != null && sourceConfigData.Unit.Length > 0)
                        {
                            newParameter = string.Format("{0} {1}", newValue, sourceConfigData.Unit);
                        }
                        else
                        {
                            newParameter = newValue.ToString();
                        }
                        pNewParameters.Add(newParameter);
                    }
                }
            }
        }

        //Function名稱: RenewControlConfigData
        //輸入: (1)  由Overclock Sensor取回的SaveTunningConfigData
        //輸出: List<ICControlConfigData>
        public void RenewControlConfigData(ref List<ICSaveTunningConfigData> pSrcDatas, ref List<ICTuningConfigData> pTunningConfigDatas, ref List<ICControlConfigData> pControlConfigDatas)
        {
            // Applies values read back for a profile (pSrcDatas) to the live tuning list, then
            // refreshes the index fields of the existing control list, matching every record by
            // ApplicationId. Any null or empty list makes it return without changes.
            int index = 0;
            int controlConfigDataIndex = 0;

            if (pSrcDatas == null) { return; }
            if (pTunningConfigDatas == null) { return; }
            if (pControlConfigDatas == null) { return; }

            if (pSrcDatas.Count == 0 || pTunningConfigDatas.Count == 0 || pControlConfigDatas.Count == 0) { return; }

            // Only the first element of each list is compared. Their Type fields must agree, or an
            // ArgumentException is thrown before anything is changed.
            if (pSrcDatas[0].Type != pTunningConfigDatas[0].Type) { throw new System.ArgumentException(); }
            if (pSrcDatas[0].Type != pControlConfigDatas[0].Type) { throw new System.ArgumentException(); }

            //1. 切換profile的資料更新到overclock sensor
            #region 切換profile的資料更新到overclock sensor
            //pSrcDatas: 從flash取回的資料
            //pTunningConfigDatas: 目前overclock sensor的資料
            index = 0;
            //開始更新
            for (int i = 0; i < pSrcDatas.Count; i++)
            {
                // The returned position indexes pTunningConfigDatas directly. Saved records whose
                // ApplicationId is absent there are ignored.
                index = ICFindData.IndexOf(pSrcDatas[i].ApplicationId, ref pTunningConfigDatas);

                // 如果找到
                if (index != VAL_DATANOTFOUND)
                {
                    // CurrentValue and ActiveValue both take the saved value, so afterwards the
                    // tuning record shows no pending change. Records already equal in both fields
                    // are left as they are.
                    if (pSrcDatas[i].CurrentValue != pTunningConfigDatas[index].CurrentValue || pSrcDatas[i].CurrentValue != pTunningConfigDatas[index].ActiveValue)
                    {
                        //更新部分的值
                        pTunningConfigDatas[index].CurrentValue = pSrcDatas[i].CurrentValue;
                        pTunningConfigDatas[index].ActiveValue = pSrcDatas[i].CurrentValue;
                    }
                }
            }
            #endregion

            //2. 切換profile包含切換normal/advance選單時的更新
            #region 切換profile包含切換normal/advance選單時的更新
            //更新ControlConfigData
            controlConfigDataIndex = 0;
            List<ICControlConfigData> destDatas = new List<ICControlConfigData>();
            // The updated tuning list is translated into a fresh list. This computes new indices
            // without appending to the Parameters of the control objects the caller holds.
            ToControlConfigData(ref pTunningConfigDatas, ref destDatas); //更新ControlConfigData
            foreach (var item in pControlConfigDatas)
            {
                controlConfigDataIndex = ICFindData.IndexOf(item.ApplicationId, ref destDatas);

                // 如果找到
                if (controlConfigDataIndex != VAL_DATANOTFOUND)
                {
                    var destDatum = destDatas[controlConfigDataIndex]; //傳值需另外設定變數使用

                    // Only CurrentIndex and ActiveIndex are copied back. Each existing control
                    // object keeps its identity, Parameters, DefaultIndex and IsEditable, so this
                    // relies on its option list matching the freshly built one position for
                    // position. Control records with no counterpart are not changed.
                    if (item.CurrentIndex != destDatum.CurrentIndex || item.ActiveIndex != destDatum.ActiveIndex)
                    {
                        //更新部分的值
                        item.CurrentIndex = destDatum.CurrentIndex;
                        item.ActiveIndex = destDatum.ActiveIndex;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// For each source control record, finds the first destination record with the same
        /// ApplicationId and copies its two indices. With bSwapIndex set they are crossed: source
        /// Current 3 and Active 5 become destination Current 5 and Active 3. Neither list is
        /// checked for null.
        /// </summary>
        public void SwapIndex4ControlConfigData(ref List<ICControlConfigData> pSrcDatas, ref List<ICControlConfigData> pDestDatas, bool bSwapIndex)
        {
            foreach (var itemSrc in pSrcDatas)
            {
                foreach (var itemDest in pDestDatas)
                {
                    if (itemDest.ApplicationId != itemSrc.ApplicationId) { continue; }

                    itemDest.CurrentIndex = bSwapIndex == true ? itemSrc.ActiveIndex : itemSrc.CurrentIndex;
                    itemDest.ActiveIndex = bSwapIndex == true ? itemSrc.CurrentIndex : itemSrc.ActiveIndex;
                    break;
                }
            }
        }

        /// <summary>
        /// Resets only CurrentIndex to DefaultIndex and keeps ActiveIndex. A record whose active
        /// value was not the default now has CurrentIndex != ActiveIndex, and
        /// ConvertToSaveTunningConfigData will pick it up as a change.
        /// </summary>
        public void ToDefaultIndex(ref List<ICControlConfigData> pControlConfigDatas)
        {
            foreach (var item in pControlConfigDatas)
            {
                if (item.CurrentIndex == item.DefaultIndex) { continue; }
                item.CurrentIndex = item.DefaultIndex;
            }
        }

        //Copy之前沒有複製的值只有: ActiveIndex, CurrentIndex, Parameters
        public void Copy(ICTuningConfigData sourceData, ref ICTuningConfigData destinationData)
        {
            // Copies flags and raw values field by field. A null destination makes the call do
            // nothing, while sourceData is used without a check.
            if (destinationData == null) { return; }

            //1.Copy values
            destinationData.ApplicationId = sourceData.ApplicationId;
            destinationData.Type = sourceData.Type;
            destinationData.CurrentValue = sourceData.CurrentValue;
            destinationData.DefaultValue = sourceData.DefaultValue;
            destinationData.ActiveValue = sourceData.ActiveValue;
            destinationData.IsEditable = sourceData.IsEditable;
            destinationData.IsUsingFormula = sourceData.IsUsingFormula;
            destinationData.IsSpecialIndexBase33MHZ = sourceData.IsSpecialIndexBase33MHZ;
            destinationData.IsDVIDBaseValueExists = sourceData.IsDVIDBaseValueExists;
            destinationData.IsAutoOption = sourceData.IsAutoOption;
            destinationData.IsSignSymbol = sourceData.IsSignSymbol;

            //2. Some special cases: Null and empty array
            if (string.IsNullOrEmpty(sourceData.Title) == false && string.IsNullOrWhiteSpace(sourceData.Title) == false)
            {
                // Blank source strings (null, empty or whitespace only) do not overwrite the
                // destination, so its own Title, Hint, Unit and SpecialString survive when the
                // source has none.
                destinationData.Title = sourceData.Title;
            }
            if (string.IsNullOrEmpty(sourceData.Hint) == false && string.IsNullOrWhiteSpace(sourceData.Hint) == false)
            {
                destinationData.Hint = sourceData.Hint;
            }
            if (string.IsNullOrEmpty(sourceData.Unit) == false && string.IsNullOrWhiteSpace(sourceData.Unit) == false)
            {
                destinationData.Unit = sourceData.Unit;
            }
            if (string.IsNullOrEmpty(sourceData.SpecialString) == false && string.IsNullOrWhiteSpace(sourceData.SpecialString) == false)
            {
                destinationData.SpecialString = sourceData.SpecialString;
            }

            // Ranges are rebuilt as new objects, so later edits to one record's ranges do not show
            // up in the other's. The destination's previous ranges are discarded.
            destinationData.ValueRanges.Clear();
            foreach (var item in sourceData.ValueRanges)
            {
                ICTuningValueRange newValueRanges = new ICTuningValueRange() 
                { 
                    BaseValue = item.BaseValue, 
                    Increment = item.Increment, 
                    MaximumValue = item.MaximumValue, 
                    Precision =item.Precision
                };
                destinationData.ValueRanges.Add(newValueRanges);
            }
        }

        /// <summary>
        /// Builds a named-option control record. Option text comes from SpecialString, but the
        /// three indices come from ICFindValueRange.IndexOf over ValueRanges. Because each index is
        /// then used as a position in Parameters, the Nth usable SpecialString entry must describe
        /// the Nth range.
        /// </summary>
        protected virtual void TranslateSpecialString2ConfigData(ref ICTuningConfigData pSrcData, ref ICControlConfigData pDestData)
        {
            int curValueIndex = 0;
            int defValueIndex = 0;
            int actValueIndex = 0;
            List<ICTuningValueRange> valueRanges = null;
            ICControlConfigData destDataTemp = null;

            //0. Assign temp value
            destDataTemp = pDestData;

            //1.Translate some special cases
            //Basic Info
            destDataTemp.Title = pSrcData.Title;
            destDataTemp.Hint = pSrcData.Hint;
            destDataTemp.ApplicationId = pSrcData.ApplicationId;
            destDataTemp.ApplicationId4Relative = pSrcData.ApplicationId4Relative;
            destDataTemp.Type = pSrcData.Type;
            destDataTemp.IsEditable = pSrcData.IsEditable;

            //Parameters
            string[] options = pSrcData.SpecialString.Split(new char[] { ',' });
            foreach (var item in options)
            {
                // An entry without '=' is skipped and shifts later options down by one:
                // "a=x,b,c=z" gives the options x and z. With more than one '=', only the text
                // between the first two is kept.
                string[] itemValue = item.Split(new char[] { '=' });
                if (itemValue.Count() < 2) { continue; }
                pDestData.Parameters.Add(itemValue[1]);
            }

            //Get index
            valueRanges = pSrcData.ValueRanges;
            // Copied into a local because a property cannot be passed by ref.
            curValueIndex = ICFindValueRange.IndexOf(pSrcData.CurrentValue, ref valueRanges);
            defValueIndex = ICFindValueRange.IndexOf(pSrcData.DefaultValue, ref valueRanges);
            actValueIndex = ICFindValueRange.IndexOf(pSrcData.ActiveValue, ref valueRanges);
            // Each throw inside this try is caught by the catch below, so the catch runs exactly
            // when at least one lookup returned -1.
            try
            {
                if (curValueIndex == -1) { throw new System.IndexOutOfRangeException(); }
                if (defValueIndex == -1) { throw new System.IndexOutOfRangeException(); }
                if (actValueIndex == -1) { throw new System.IndexOutOfRangeException(); }
            }
            catch
            {
                // A missing current or active index falls back to the default index, or to 0 when
                // that is missing too. IsEditable is then switched off for this record.
                if (curValueIndex < 0) { curValueIndex = defValueIndex >= 0 ? defValueIndex : 0; }
                if (actValueIndex < 0) { actValueIndex = defValueIndex >= 0 ? defValueIndex : 0; }
                if (defValueIndex < 0) { defValueIndex = 0; }

                if (destDataTemp.IsEditable == true)
                {
                    destDataTemp.IsEditable = false;
                }
            }
            pDestData.DefaultIndex = defValueIndex >= 0 ? defValueIndex : 0;
            pDestData.CurrentIndex = curValueIndex >= 0 ? curValueIndex : pDestData.DefaultIndex;
            pDestData.ActiveIndex = actValueIndex >= 0 ? actValueIndex : pDestData.DefaultIndex;
        }

        /// <summary>
        /// Picks a numeric translator. OC_Frequency records flagged IsSpecialIndexBase33MHZ always
        /// use the special-index one. Otherwise IsUsingFormula selects the formula translator, and
        /// only non-formula records check IsDVIDBaseValueExists to choose between the DVID and the
        /// general translator.
        /// </summary>
        protected virtual void TranslateNumeric2ConfigData(ref ICTuningConfigData pSrcData, ref ICControlConfigData pDestData)
        {
            if (pSrcData.Type == ICTuningConfigDataType.OC_Frequency && pSrcData.IsSpecialIndexBase33MHZ == true)
            {
                this.TranslateNumeric2ConfigData4SpecialIndex(ref pSrcData, ref pDestData);
                return;
            }//if (pSrcData.Type == ICTuningConfigDataType.OC_Frequency && pSrcData.IsSpecialIndexBase33MHZ == true)

            if (pSrcData.IsUsingFormula == false)
            {
                if (pSrcData.IsDVIDBaseValueExists == true)
                {
                    this.TranslateNumeric2ConfigData4DVIDBaseValue(ref pSrcData, ref pDestData);
                    return;
                }//if (pSrcData.IsDVIDBaseValueExists == true)

                this.TranslateNumeric2ConfigData4General(ref pSrcData, ref pDestData);
                return;
            }
            //if (pSrcData.IsUsingFormula == false)

            this.TranslateNumeric2ConfigData4Formula(ref pSrcData, ref pDestData);
        }

        /// <summary>
        /// Builds options as raw value / precision and finds current, default and active by the
        /// same conversion. Those three are computed once, from the first range that is not
        /// skipped, so that range's Precision applies to them even if later ranges differ. Example:
        /// one range 800..1000, step 100, Precision 100 and no Unit gives "8", "9" and "10"; a
        /// CurrentValue of 900 becomes 9, which is index 1.
        /// </summary>
        protected virtual void TranslateNumeric2ConfigData4General(ref ICTuningConfigData pSrcData, ref ICControlConfigData pDestData)
        {
            string newParameter = string.Empty;
            float newValue = 0;
            float tempPrecision = 0;
            float oldValue = 0f;
            float finalValue = 0.0f;
            float currentFinalValue = 0.0f;
            float activeFinalValue = 0.0f;
            bool isCurrentFinalValueSetted = false;
            bool isDefaultFinalValueSetted = false;
            bool isActiveFinalValueSetted = false;
            ICControlConfigData destDataTemp = null;

            //0. Assign temp value
            destDataTemp = pDestData;

            //1.Translate some special cases
            //Basic Info
            destDataTemp.Title = pSrcData.Title;
            destDataTemp.Hint = pSrcData.Hint;
            destDataTemp.ApplicationId = pSrcData.ApplicationId;
            destDataTemp.ApplicationId4Relative = pSrcData.ApplicationId4Relative;
            destDataTemp.Type = pSrcData.Type;
            destDataTemp.IsEditable = pSrcData.IsEditable;

            isCurrentFinalValueSetted = false;
            isDefaultFinalValueSetted = false;
            isActiveFinalValueSetted = false;
            //Generate valued range
            foreach (var itemValueRanges in pSrcData.ValueRanges)
            {
                if (itemValueRanges.BaseValue == itemValueRanges.MaximumValue && itemValueRanges.BaseValue == 0) { continue; }

                tempPrecision = (float)(itemValueRanges.Precision == 0 ? 1 : itemValueRanges.Precision);

                //-> 設定depends on from overclock sensor
                if (isCurrentFinalValueSetted == false)
                {
                    currentFinalValue = 0;
                    // Only a raw value of 0 skips the conversion and yields 0.
                    if (pSrcData.CurrentValue > 0)
                    {
                        oldValue = ICEasyUnsignedValueConvert.ToSingle(pSrcData.CurrentValue);
                        currentFinalValue = (float)(oldValue / tempPrecision);
                    }
                    isCurrentFinalValueSetted = true;
                }

                if (isActiveFinalValueSetted == false)
                {
                    activeFinalValue = 0;
                    if (pSrcData.ActiveValue > 0)
                    {
                        oldValue = ICEasyUnsignedValueConvert.ToSingle(pSrcData.ActiveValue);
                        activeFinalValue = (float)(oldValue / tempPrecision);
                    }
                    isActiveFinalValueSetted = true;
                }

                //-> 設定depends on from overclock sensor resource file
                if (isDefaultFinalValueSetted == false)
                {
                    finalValue = 0;
                    if (pSrcData.DefaultValue > 0)
                    {
                        // A default below the first range's BaseValue is raised to that BaseValue.
                        // With BaseValue 800 and DefaultValue 700 at Precision 100, the default
                        // becomes 8 and points at the first option. A default of 0 stays 0 and
                        // finds no option unless one shows as 0.
                        if (pSrcData.DefaultValue < itemValueRanges.BaseValue)
                        {
                            oldValue = ICEasyUnsignedValueConvert.ToSingle(itemValueRanges.BaseValue);
                        }
                        else
                        {
                            oldValue = ICEasyUnsignedValueConvert.ToSingle(pSrcData.DefaultValue);
                        }
                        finalValue = (float)(oldValue / tempPrecision);
                    }
                    isDefaultFinalValueSetted = true;
                }

                //Single item
                if (itemValueRanges.Increment == 0 || itemValueRanges.BaseValue == itemValueRanges.MaximumValue)
                {
                    // A single-value range adds one option at the next position. Several such
                    // ranges can sit between stepped ranges.
                    newValue = 0;
                    if (itemValueRanges.BaseValue > 0)
                    {
                        oldValue = ICEasyUnsignedValueConvert.ToSingle(itemValueRanges.BaseValue);
                        newValue = (float)(oldValue / tempPrecision);
                    }
                    if (pSrcData.Unit != null && pSrcData.Unit.Length > 0)
                    {
                        newParameter = string.Format("{0} {1}", newValue, pSrcData.Unit);
                    }
                    else
                    {
                        newParameter = newValue.ToString();
                    }
                    destDataTemp.Parameters.Add(newParameter);
                }//if (itemValueRanges.Increment == 0 || itemValueRanges.BaseValue == itemValueRanges.MaximumValue)
                else
                {
                    oldValue = ICEasyUnsignedValueConvert.ToSingle(itemValueRanges.BaseValue);
                    float maxV = ICEasyUnsignedValueConvert.ToSingle(itemValueRanges.MaximumValue);
                    // Steps run from BaseValue through MaximumValue inclusive, on a float counter.
                    // Increment 0 never reaches this branch, so the loop always advances.
                    for (float i = oldValue; i <= maxV; i += itemValueRanges.Increment)
                    {
                        newValue = 0;
                        if (i != 0)
                        {
                            oldValue = i;
                            newValue = (float)(oldValue / tempPrecision);
                        }
                        if (pSrcData.Unit != null && pSrcData.Unit.Length > 0)
                        {
                            newParameter = string.Format("{0} {1}", newValue, pSrcData.Unit);
                        }
                        else
                        {
                            newParameter = newValue.ToString();
                        }
                        destDataTemp.Parameters.Add(newParameter);
                    }
                }
            }//foreach (var itemValueRanges in pSrcData.ValueRanges)

            Int32 curIndex = 0;
            Int32 defIndex = 0;
            Int32 actIndex = 0;
            ObservableCollection<string> parameters;
            //Get index
            curIndex = defIndex = actIndex = 0;
            parameters = destDataTemp.Parameters;
            // Each value is searched for among the option strings just built; a negative result
            // means no option matched.
            curIndex = ICFindData.IndexOf(currentFinalValue, ref parameters);
            defIndex = ICFindData.IndexOf(finalValue, ref parameters);
            actIndex = ICFindData.IndexOf(activeFinalValue, ref parameters);
            try
            {
                if (curIndex < 0 && defIndex < 0 && actIndex < 0) { throw new System.IndexOutOfRangeException(); }
                if (defIndex < 0) { throw new System.IndexOutOfRangeException(); }
                if (curIndex < 0) { throw new System.IndexOutOfRangeException(); }
                if (actIndex < 0) { throw new System.IndexOutOfRangeException(); }
            }
            catch
            {
                if (curIndex < 0) { curIndex = defIndex >= 0 ? defIndex : 0; }
                if (actIndex < 0) { actIndex = defIndex >= 0 ? defIndex : 0; }
                if (defIndex < 0) { defIndex = 0; }

                if (destDataTemp.IsEditable == true)
                {
                    // A missing value turns IsEditable off only for ApplicationIds other than 5
                    // and 10, so records with those two ids stay editable.
                    if (destDataTemp.ApplicationId != 5 &&
                        destDataTemp.ApplicationId != 10)
                    {
                        destDataTemp.IsEditable = false;
                    }
                }
            }
            // When the ranges produced no options, Parameters is empty and all three indices end
            // up 0, even though there is no option 0.
            curIndex = curIndex < 0 ? 0 : curIndex;
            defIndex = defIndex < 0 ? 0 : defIndex;
            actIndex = actIndex < 0 ? 0 : actIndex;

            destDataTemp.CurrentIndex = curIndex;
            destDataTemp.DefaultIndex = defIndex;
            destDataTemp.ActiveIndex = actIndex;
        }

        /// <summary>
        /// Builds signed offset options. Each raw value is shown relative to a base taken from
        /// DefaultValue, so the default shows as 0 and lower values show as negatives. The
        /// subtraction is done in UInt32 and wraps; results at or above 0x80000000 are read as
        /// negative Int32.
        /// </summary>
        protected virtual void TranslateNumeric2ConfigData4DVIDBaseValue(ref ICTuningConfigData pSrcData, ref ICControlConfigData pDestData)
        {
            string newParameter = string.Empty;
            // Starts at 0x7FFFFFFF and is replaced by DefaultValue unless DefaultValue already
            // equals it, so it always ends equal to DefaultValue. It stays 0x7FFFFFFF only in that
            // equal case, which selects the last range branch below.
            UInt32 magicNumber = 0x7FFFFFFF;
            UInt32 calcValue;
            float tempPrecision = 0;
            float result = 0f;
            float currentResult = 0f;
            float defResult = 0f;
            float actResult = 0f;

            bool isCurrentResultSetted = false;
            bool isDefaultResultSetted = false;
            bool isActiveResultSetted = false;
            ICControlConfigData destDataTemp = null;

            //0. Assign temp value
            destDataTemp = pDestData;

            //1.Translate some special cases
            //Basic Info
            destDataTemp.Title = pSrcData.Title;
            destDataTemp.Hint = pSrcData.Hint;
            destDataTemp.ApplicationId = pSrcData.ApplicationId;
            destDataTemp.ApplicationId4Relative = pSrcData.ApplicationId4Relative;
            destDataTemp.Type = pSrcData.Type;

            //set base value from the default value
            if (pSrcData.DefaultValue != magicNumber) { magicNumber = pSrcData.DefaultValue; }



            destDataTemp.IsEditable = pSrcData.IsEditable;

            isCurrentResultSetted = false;
            isDefaultResultSetted = false;
            isActiveResultSetted = false;
            //Generate valued range
            foreach (var itemValueRanges in pSrcData.ValueRanges)
            {
                if (itemValueRanges.BaseValue == itemValueRanges.MaximumValue && itemValueRanges.BaseValue == 0) { continue; }

                tempPrecision = (float)(itemValueRanges.Precision == 0 ? 1 : itemValueRanges.Precision);

                //Get the current value
                if (isCurrentResultSetted == false)
                {
                    calcValue = pSrcData.CurrentValue - magicNumber;
                    // Example: DefaultValue 1000 and CurrentValue 990 give calcValue 0xFFFFFFF6,
                    // read as -10, so at Precision 1000 currentResult is -0.01. A CurrentValue of
                    // 1010 gives 0.01.
                    if (calcValue >= 0x80000000)
                    {
                        currentResult = (int)calcValue / tempPrecision;
                    }
                    else
                    {
                        currentResult = (float)calcValue / tempPrecision;
                    }
                    isCurrentResultSetted = true;
                }

                //Get the active value
                if (isActiveResultSetted == false)
                {
                    calcValue = pSrcData.ActiveValue - magicNumber;
                    if (calcValue >= 0x80000000)
                    {
                        actResult = (int)calcValue / tempPrecision;
                    }
                    else
                    {
                        actResult = (float)calcValue / tempPrecision;
                    }
                    isActiveResultSetted = true;
                }

                //Overwrite with the default value
                if (isDefaultResultSetted == false)
                {
                    // magicNumber equals DefaultValue, so defResult is always 0 and the default
                    // index is the position of the zero option.
                    calcValue = pSrcData.DefaultValue - magicNumber;
                    defResult = (float)calcValue / tempPrecision;
                    isDefaultResultSetted = true;
                }

                //Single item
                if (itemValueRanges.Increment == 0 || itemValueRanges.BaseValue == itemValueRanges.MaximumValue)
                {
                    //Get BaseValue
                    calcValue = itemValueRanges.BaseValue - magicNumber;
                    // A single-value range shows its own offset from the default. With a non-empty
                    // Unit the suffix is always "V" and the sign flag applies; without a Unit the
                    // plain number is shown with no sign.
                    result = (float)calcValue / tempPrecision;

                    //Combine the title
                    if (pSrcData.Unit != null && pSrcData.Unit.Length > 0)
                    {
                        this.CombineString(result, "V", pSrcData.IsSignSymbol, out newParameter);
                    }
                    else
                    {
                        newParameter = result.ToString();
                    }
                    destDataTemp.Parameters.Add(newParameter);
                }//if (itemValueRanges.Increment == 0 || itemValueRanges.BaseValue == itemValueRanges.MaximumValue)
                else if (magicNumber != 0x7FFFFFFF)
                {
                    //Get calcValue
                    UInt32 calcValue1 = itemValueRanges.BaseValue - magicNumber;
                    int calcValue2 = (int)(itemValueRanges.MaximumValue - magicNumber);
                    // Stepped ranges walk signed offsets. With DefaultValue 1000, BaseValue 900,
                    // MaximumValue 1100, Increment 10 and Precision 1000, i runs from -100 to 100
                    // and gives 21 options, from "-0.1 V" up to "0.1 V" ("+0.1 V" with
                    // IsSignSymbol). In this branch the suffix is "V" whatever the Unit is.
                    for (int i = (int)calcValue1; i <= calcValue2; i += (int)itemValueRanges.Increment)
                    {
                        result = (float)0;
                        if (i != 0)
                        {
                            result = (float)i / tempPrecision;
                        }

                        //Combine the title
                        this.CombineString(result, "V", pSrcData.IsSignSymbol, out newParameter);

                        // With IsAutoOption, the zero step is labelled "Auto" instead of the
                        // number CombineString produced.
                        if (pSrcData.IsAutoOption)
                        {
                            if (result == (float)0)
                            {
                                newParameter = STR_OPTION_AUTO;
                            }
                        }
                        destDataTemp.Parameters.Add(newParameter);
                    }
                }//else if (magicNumber != 0x7FFFFFFF)
                else
                {
                    //Get calcValue
                    UInt32 calcValue1 = itemValueRanges.BaseValue - magicNumber;
                    // Reached only when DefaultValue is 0x7FFFFFFF. It matches the branch above,
                    // except that the record's own Unit is passed to CombineString.
                    int calcValue2 = (int)(itemValueRanges.MaximumValue - magicNumber);
                    for (int i = (int)calcValue1; i <= calcValue2; i += (int)itemValueRanges.Increment)
                    {
                        result = (float)0;
                        if (i != 0)
                        {
                            result = (float)i / tempPrecision;
                        }

                        //Combine the title
                        this.CombineString(result, pSrcData.Unit, pSrcData.IsSignSymbol, out newParameter);

                        if (pSrcData.IsAutoOption)
                        {
                            if (result == (float)0)
                            {
                                newParameter = STR_OPTION_AUTO;
                            }
                        }
                        destDataTemp.Parameters.Add(newParameter);
                    }
                }//else
            }//foreach (var itemValueRanges in pSrcData.ValueRanges)

            Int32 curIndex = 0;
            Int32 defIndex = 0;
            Int32 actIndex = 0;
            ObservableCollection<string> parameters;
            //Get index
            curIndex = defIndex = actIndex = 0;
            parameters = destDataTemp.Parameters;
            // These lookups receive IsAutoOption and IsSignSymbol, the two flags that shaped the
            // option strings; the general translator's lookups do not.
            curIndex = ICFindData.IndexOf(currentResult, ref parameters, pSrcData.IsAutoOption, pSrcData.IsSignSymbol);
            defIndex = ICFindData.IndexOf(defResult, ref parameters, pSrcData.IsAutoOption, pSrcData.IsSignSymbol);
            actIndex = ICFindData.IndexOf(actResult, ref parameters, pSrcData.IsAutoOption, pSrcData.IsSignSymbol);
            try
            {
                if (curIndex < 0 && defIndex < 0 && actIndex < 0) { throw new System.IndexOutOfRangeException(); }
                if (defIndex < 0) { throw new System.IndexOutOfRangeException(); }
                if (curIndex < 0) { throw new System.IndexOutOfRangeException(); }
                if (actIndex < 0) { throw new System.IndexOutOfRangeException(); }
            }
            catch
            {
                if (curIndex < 0) { curIndex = defIndex >= 0 ? defIndex : 0; }
                if (actIndex < 0) { actIndex = defIndex >= 0 ? defIndex : 0; }
                if (defIndex < 0) { defIndex = 0; }

                // Here any missing value disables editing, whatever the ApplicationId.
                if (destDataTemp.IsEditable == true)
                {
                    destDataTemp.IsEditable = false;
                }
            }
            curIndex = curIndex < 0 ? 0 : curIndex;
            defIndex = defIndex < 0 ? 0 : defIndex;
            actIndex = actIndex < 0 ? 0 : actIndex;

            destDataTemp.CurrentIndex = curIndex;
            destDataTemp.DefaultIndex = defIndex;
            destDataTemp.ActiveIndex = actIndex;
        }

        /// <summary>
        /// Same conversion as the general translator (raw value / precision, taken from the first
        /// range that is not skipped). Stepped options are formatted through CombineString, so a
        /// '+' sign and the "Auto" label can appear, and those flags are passed to the index
        /// lookup. Single-value ranges are still formatted plainly.
        /// </summary>
        protected virtual void TranslateNumeric2ConfigData4Formula(ref ICTuningConfigData pSrcData, ref ICControlConfigData pDestData)
        {
            string newParameter = string.Empty;
            float newValue = 0;
            float tempPrecision = 0;
            float oldValue = 0f;
            float finalValue = 0.0f;
            float currentFinalValue = 0.0f;
            float activeFinalValue = 0.0f;
            bool isCurrentFinalValueSetted = false;
            bool isDefaultFinalValueSetted = false;
            bool isActiveFinalValueSetted = false;
            ICControlConfigData destDataTemp = null;

            //0. Assign temp value
            destDataTemp = pDestData;

            //1.Translate some special cases
            //Basic Info
            destDataTemp.Title = pSrcData.Title;
            destDataTemp.Hint = pSrcData.Hint;
            destDataTemp.ApplicationId = pSrcData.ApplicationId;
            destDataTemp.ApplicationId4Relative = pSrcData.ApplicationId4Relative;
            destDataTemp.Type = pSrcData.Type;
            destDataTemp.IsEditable = pSrcData.IsEditable;

            isCurrentFinalValueSetted = false;
            isDefaultFinalValueSetted = false;
            isActiveFinalValueSetted = false;
            //Generate valued range
            foreach (var itemValueRanges in pSrcData.ValueRanges)
            {
                if (itemValueRanges.BaseValue == itemValueRanges.MaximumValue && itemValueRanges.BaseValue == 0) { continue; }

                tempPrecision = (float)(itemValueRanges.Precision == 0 ? 1 : itemValueRanges.Precision);

                //-> 設定depends on from overclock sensor
                if (isCurrentFinalValueSetted == false)
                {
                    currentFinalValue = 0;
                    if (pSrcData.CurrentValue > 0)
                    {
                        oldValue = ICEasyUnsignedValueConvert.ToSingle(pSrcData.CurrentValue);
                        currentFinalValue = (float)(oldValue / tempPrecision);
                    }
                    isCurrentFinalValueSetted = true;
                }

                if (isActiveFinalValueSetted == false)
                {
                    activeFinalValue = 0;
                    if (pSrcData.ActiveValue > 0)
                    {
                        oldValue = ICEasyUnsignedValueConvert.ToSingle(pSrcData.ActiveValue);
                        activeFinalValue = (float)(oldValue / tempPrecision);
                    }
                    isActiveFinalValueSetted = true;
                }

                //-> 設定depends on from overclock sensor resource file
                if (isDefaultFinalValueSetted == false)
                {
                    finalValue = 0;
                    // The default is computed only when ApplicationId is below 0x1100 or lacks any
                    // of the bits in 0x1101. For ids such as 0x1101 or 0x1301, finalValue stays 0,
                    // so the default index is wherever a 0 option sits, or the fallback applies.
                    if (pSrcData.ApplicationId < 0x1100 ||
                        (pSrcData.ApplicationId & 0x1101) != 0x1101)
                    {
                        if (pSrcData.DefaultValue > 0)
                        {
                            if (pSrcData.DefaultValue < itemValueRanges.BaseValue)
                            {
                                oldValue = ICEasyUnsignedValueConvert.ToSingle(itemValueRanges.BaseValue);
                            }
                            else
                            {
                                oldValue = ICEasyUnsignedValueConvert.ToSingle(pSrcData.DefaultValue);
                            }
                            finalValue = (float)(oldValue / tempPrecision);
                        }
                    }
                    isDefaultFinalValueSetted = true;
                }

                //Single item
                if (itemValueRanges.Increment == 0 || itemValueRanges.BaseValue == itemValueRanges.MaximumValue)
                {
                    //Get the base value
                    newValue = 0;
                    if (itemValueRanges.BaseValue > 0)
                    {
                        oldValue = ICEasyUnsignedValueConvert.ToSingle(itemValueRanges.BaseValue);
                        newValue = (float)(oldValue / tempPrecision);
                    }

                    //Combine the title
                    if (pSrcData.Unit != null && pSrcData.Unit.Length > 0)
                    {
                        newParameter = string.Format("{0} {1}", newValue, pSrcData.Unit);
                    }
                    else
                    {
                        newParameter = newValue.ToString();
                    }
                    destDataTemp.Parameters.Add(newParameter);
                }//if (itemValueRanges.Increment == 0 || itemValueRanges.BaseValue == itemValueRanges.MaximumValue)
                else
                {
                    oldValue = ICEasyUnsignedValueConvert.ToSingle(itemValueRanges.BaseValue);
                    float maxV = ICEasyUnsignedValueConvert.ToSingle(itemValueRanges.MaximumValue);
                    // Like the other range loops, this loop includes MaximumValue, so formula
                    // items list their top step.
                    for (float i = oldValue; i <= maxV; i += itemValueRanges.Increment)
                    {
                        newValue = 0;
                        if (i != 0)
                        {
                            oldValue = i;
                            newValue = (float)(oldValue / tempPrecision);
                        }

                        //Combine the title
                        this.CombineString(newValue, pSrcData.Unit, pSrcData.IsSignSymbol, out newParameter);

                        // Zero steps become "Auto" when IsAutoOption is set, replacing the
                        // CombineString text.
                        if (pSrcData.IsAutoOption)
                        {
                            if (newValue == (float)0)
                            {
                                newParameter = STR_OPTION_AUTO;
                            }
                        }
                        destDataTemp.Parameters.Add(newParameter);
                    }
                }
            }//foreach (var itemValueRanges in pSrcData.ValueRanges)

            Int32 curIndex = 0;
            Int32 defIndex = 0;
            Int32 actIndex = 0;
            ObservableCollection<string> parameters;
            //Get index
            curIndex = defIndex = actIndex = 0;
            parameters = destDataTemp.Parameters;
            curIndex = ICFindData.IndexOf(currentFinalValue, ref parameters, pSrcData.IsAutoOption, pSrcData.IsSignSymbol);
            defIndex = ICFindData.IndexOf(finalValue, ref parameters, pSrcData.IsAutoOption, pSrcData.IsSignSymbol);
            actIndex = ICFindData.IndexOf(activeFinalValue, ref parameters, pSrcData.IsAutoOption, pSrcData.IsSignSymbol);
            try
            {
                if (curIndex < 0 && defIndex < 0 && actIndex < 0) { throw new System.IndexOutOfRangeException(); }
                if (defIndex < 0) { throw new System.IndexOutOfRangeException(); }
                if (curIndex < 0) { throw new System.IndexOutOfRangeException(); }
                if (actIndex < 0) { throw new System.IndexOutOfRangeException(); }
            }
            catch
            {
                if (curIndex < 0) { curIndex = defIndex >= 0 ? defIndex : 0; }
                if (actIndex < 0) { actIndex = defIndex >= 0 ? defIndex : 0; }
                if (defIndex < 0) { defIndex = 0; }

                if (destDataTemp.IsEditable == true)
                {
                    destDataTemp.IsEditable = false;
                }
            }
            curIndex = curIndex < 0 ? 0 : curIndex;
            defIndex = defIndex < 0 ? 0 : defIndex;
            actIndex = actIndex < 0 ? 0 : actIndex;

            destDataTemp.CurrentIndex = curIndex;
            destDataTemp.DefaultIndex = defIndex;
            destDataTemp.ActiveIndex = actIndex;
        }

        //用於bclk上的頻率 1 是0.33MHZ
        protected virtual void TranslateNumeric2ConfigData4SpecialIndex(ref ICTuningConfigData pSrcData, ref ICControlConfigData pDestData)
        {
            // Builds frequency options from raw values and bumps any raw step whose last decimal
            // digit is 2 or 9 up by one. Values are collected, duplicates removed and the list
            // sorted ascending before formatting, so overlapping or out-of-order ranges still give
            // one increasing list. RetrieveCurrentValueBySorting repeats the bump, the
            // deduplication and the sort on raw values to map a chosen index back.
            string newParameter = string.Empty;
            float newValue = 0;
            float tempPrecision = 0;
            float oldValue = 0f;
            float currentFinalValue = 0.0f;
            float defFinalValue = 0.0f;
            float actFinalValue = 0.0f;
            bool isCurrentFinalValueSetted = false;
            bool isDefaultFinalValueSetted = false;
            bool isActiveFinalValueSetted = false;
            ICControlConfigData destDataTemp = null;
            // Collects option values before any string is made, so they can be deduplicated and
            // sorted.
            List<float> listFinalValue = new List<float>();

            //0. Assign temp value
            destDataTemp = pDestData;

            //1.Translate some special cases
            //Basic Info
            destDataTemp.Title = pSrcData.Title;
            destDataTemp.Hint = pSrcData.Hint;
            destDataTemp.ApplicationId = pSrcData.ApplicationId;
            destDataTemp.ApplicationId4Relative = pSrcData.ApplicationId4Relative;
            destDataTemp.Type = pSrcData.Type;
            destDataTemp.IsEditable = pSrcData.IsEditable;

            isCurrentFinalValueSetted = false;
            isDefaultFinalValueSetted = false;
            isActiveFinalValueSetted = false;
            //Generate valued range
            foreach (var itemValueRanges in pSrcData.ValueRanges)
            {
                if (itemValueRanges.BaseValue == itemValueRanges.MaximumValue && itemValueRanges.BaseValue == 0) { continue; }

                tempPrecision = (float)(itemValueRanges.Precision == 0 ? 1 : itemValueRanges.Precision);

                //-> 設定depends on from overclock sensor
                if (isCurrentFinalValueSetted == false)
                {
                    currentFinalValue = 0;
                    if (pSrcData.CurrentValue > 0)
                    {
                        // Unlike the general translator, raw values here become float directly,
                        // not through ICEasyUnsignedValueConvert.
                        oldValue = pSrcData.CurrentValue;
                        currentFinalValue = (float)(oldValue / tempPrecision);
                    }
                    isCurrentFinalValueSetted = true;
                }

                if (isActiveFinalValueSetted == false)
                {
                    actFinalValue = 0;
                    if (pSrcData.ActiveValue > 0)
                    {
                        oldValue = pSrcData.ActiveValue;
                        actFinalValue = (float)(oldValue / tempPrecision);
                    }
                    isActiveFinalValueSetted = true;
                }

                //-> 設定depends on from overclock sensor resource file
                if (isDefaultFinalValueSetted == false)
                {
                    defFinalValue = 0;
                    if (pSrcData.DefaultValue > 0)
                    {
                        if (pSrcData.DefaultValue < itemValueRanges.BaseValue)
                        {
                            oldValue = itemValueRanges.BaseValue;
                        }
                        else
                        {
                            oldValue = pSrcData.DefaultValue;
                        }
                        defFinalValue = (float)(oldValue / tempPrecision);
                    }
                    isDefaultFinalValueSetted = true;
                }

                //Single item
                if (itemValueRanges.Increment == 0 || itemValueRanges.BaseValue == itemValueRanges.MaximumValue)
                {
                    //Get BaseValue
                    newValue = 0;
                    if (itemValueRanges.BaseValue > 0)
                    {
                        oldValue = itemValueRanges.BaseValue;
                        newValue = (float)(oldValue / tempPrecision);
                    }

                    listFinalValue.Add(newValue);
                }//if (itemValueRanges.Increment == 0 || itemValueRanges.BaseValue == itemValueRanges.MaximumValue)
                else if (itemValueRanges.MaximumValue != 0)
                {
                    // Example: BaseValue 100, Increment 1, MaximumValue 105 and Precision 1 give
                    // 100, 101, 103, 104 and 105. At 102 the counter is bumped to 103 before use,
                    // and the loop's own increment continues from there. A stepped range whose
                    // MaximumValue is 0 adds nothing.
                    for (uint i = itemValueRanges.BaseValue; i <= itemValueRanges.MaximumValue; i += itemValueRanges.Increment)
                    {
                        //bclk index 2/9 means 32.67 MHZ / 32.99 MHZ
                        if (i % 10 == 2 || 
                            i % 10 == 9) 
                        {
                            i++;
                        }
                        oldValue = i;
                        newValue = (float)(oldValue / tempPrecision);
                        // Duplicates are compared after division, so values from overlapping
                        // ranges are added once; single-value ranges above are added without this
                        // check.
                        if (listFinalValue.Contains(newValue) == false) 
                        {
                            listFinalValue.Add(newValue);
                        }
                    }
                }
            }//foreach (var itemValueRanges in pSrcData.ValueRanges)

            //order by
            var listFinalOrderby = from item in listFinalValue
                                   orderby item
                                   select item;

            //Combine the title
            if (pSrcData.Unit != null && pSrcData.Unit.Length > 0)
            {
                // Options go in ascending numeric order whatever the range order was.
                foreach (var item in listFinalOrderby)
                {
                    newValue = item;
                    newParameter = string.Format("{0} {1}", newValue, pSrcData.Unit);
                    destDataTemp.Parameters.Add(newParameter);
                }
            }
            else
            {
                foreach (var item in listFinalOrderby)
                {
                    newParameter = item.ToString();
                    destDataTemp.Parameters.Add(newParameter);
                }
            }

            Int32 curIndex = 0;
            Int32 defIndex = 0;
            Int32 actIndex = 0;
            ObservableCollection<string> parameters;
            //Get index
            curIndex = defIndex = actIndex = 0;
            parameters = destDataTemp.Parameters;
            // The plain lookup is used here, without the Auto or sign flags, to match the plain
            // formatting above.
            curIndex = ICFindData.IndexOf(currentFinalValue, ref parameters);
            defIndex = ICFindData.IndexOf(defFinalValue, ref parameters);
            actIndex = ICFindData.IndexOf(actFinalValue, ref parameters);
            try
            {
                if (curIndex < 0 && defIndex < 0 && actIndex < 0) { throw new System.IndexOutOfRangeException(); }
                if (defIndex < 0) { throw new System.IndexOutOfRangeException(); }
                if (curIndex < 0) { throw new System.IndexOutOfRangeException(); }
                if (actIndex < 0) { throw new System.IndexOutOfRangeException(); }
            }
            catch
            {
                if (curIndex < 0) { curIndex = defIndex >= 0 ? defIndex : 0; }
                if (actIndex < 0) { actIndex = defIndex >= 0 ? defIndex : 0; }
                if (defIndex < 0) { defIndex = 0; }

                if (destDataTemp.IsEditable == true)
                {
                    destDataTemp.IsEditable = false;
                }
            }
            curIndex = curIndex < 0 ? 0 : curIndex;
            defIndex = defIndex < 0 ? 0 : defIndex;
            actIndex = actIndex < 0 ? 0 : actIndex;

            destDataTemp.CurrentIndex = curIndex;
            destDataTemp.DefaultIndex = defIndex;
            destDataTemp.ActiveIndex = actIndex;
        }
        
        /// <summary>
        /// Turns control indices back into raw save values. For each control record it finds the
        /// tuning record with the same ApplicationId and decides whether the entry is saved. It
        /// then maps CurrentIndex to a raw value through a range walk that matches how the options
        /// were built, and can commit the change by setting ActiveIndex to CurrentIndex. The output
        /// keeps control-list order.
        /// </summary>
        private void ConvertToSaveTunningConfigData(ref List<ICTuningConfigData> sourceDatas1, ref List<ICControlConfigData> sourceDatas2, bool bIgnoreIsEditable, bool bIgnoreCompareActiveAndCurrentIndex, ref List<ICSaveTunningConfigData> pSaveTunningConfigDatas, bool bChangeActiveIndex)
        {
            Int32 iFindIndex = 0;
            UInt32 curVal = 0;

            if (sourceDatas1 == null || sourceDatas1.Count == 0) { return; }
            if (sourceDatas2 == null || sourceDatas2.Count == 0) { return; }
            if (pSaveTunningConfigDatas == null) { return; }
            if (pSaveTunningConfigDatas.Count > 0) { pSaveTunningConfigDatas.Clear(); }

            try
            {
                foreach (var item in sourceDatas2)
                {
                    // The matched tuning record supplies the ranges used to map CurrentIndex back
                    // to a raw value.
                    iFindIndex = ICFindData.IndexOf(item.ApplicationId, ref sourceDatas1); //搜尋每一項紀錄
                    if (iFindIndex == VAL_DATANOTFOUND) { continue; }//can't find item.ApplicationId in sourceDatas1

                    // Unless editability is ignored, a record whose indices differ is marked
                    // editable on the caller's control object, and that change outlasts this call.
                    // Records that are still not editable are then left out.
                    if (bIgnoreIsEditable == false)
                    {
                        if (item.ActiveIndex != item.CurrentIndex)
                        {
                            item.IsEditable = true;
                        }

                        if (item.IsEditable == false) { continue; } //normal mode don't use it
                    }

                    //Save Tuning Config Data不包含下列兩個是因為他們不是來自於overclock corporate且不會更新
                    if (item.Type != ICTuningConfigDataType.OC_Cores &&
                        item.ApplicationId4Relative == 0 &&
                        bIgnoreCompareActiveAndCurrentIndex == false && item.ActiveIndex == item.CurrentIndex)
                    {
                        // Reached for an unchanged record that is not OC_Cores and has no
                        // ApplicationId4Relative, when the comparison is not ignored. OC_Cores
                        // records and related records are saved even when unchanged.
                        continue;
                    }

                    var sourceData = sourceDatas1[iFindIndex];
                    // Every OC_Frequency record, flagged or not, is resolved against a sorted,
                    // deduplicated value list; the special-index flag only decides whether steps
                    // ending in 2 or 9 are bumped. Other types walk the ranges in their stored
                    // order.
                    if (sourceData.Type != ICTuningConfigDataType.OC_Frequency)
                    {
                        RetrieveCurrentValue(sourceData, item.CurrentIndex, out curVal);
                    }
                    else
                    {
                        RetrieveCurrentValueBySorting(sourceData, item.CurrentIndex, sourceData.IsSpecialIndexBase33MHZ, out curVal);
                    }

                    ICSaveTunningConfigData destData = new ICSaveTunningConfigData();
                    destData.ApplicationId = item.ApplicationId;
                    destData.Type = item.Type;
                    // curVal is 0 when the index lies past the end of a non-frequency record's
                    // options, and that 0 is saved as it is.
                    destData.CurrentValue = curVal;
                    destData.IsEditable = item.IsEditable;
                    pSaveTunningConfigDatas.Add(destData);

                    // After ActiveIndex is committed here, a later call without the ignore flag
                    // treats this record as unchanged.
                    if (bChangeActiveIndex)
                    {
                        item.ActiveIndex = item.CurrentIndex;
                    }
                }
            }
            catch
            {
                // Passes the exception on unchanged to the public ToSaveTunningConfigData, whose
                // own catch empties the output.
                throw;
            }
        }

        /// <summary>
        /// DVID records need the offset-aware walk; formula and general records share the common
        /// walk, since both build their options in range order.
        /// </summary>
        private void RetrieveCurrentValue(ICTuningConfigData dataSource, Int32 currentValueIndex, out UInt32 pCurrentValue)
        {
            if (dataSource.IsDVIDBaseValueExists == true)
            {
                this.RetrieveCurrentValue4DVIDBaseValue(dataSource, currentValueIndex, out pCurrentValue);
                return;
            }//if (dataSource.IsDVIDBaseValueExists == true)

            this.RetrieveCurrentValue4Common(dataSource, currentValueIndex, out pCurrentValue);
        }

        /// <summary>
        /// Counts options in the order the translators create them and returns the raw value at
        /// position currentValueIndex. Example: a single range with BaseValue 10 followed by a
        /// range 20..30 step 5 gives 0→10, 1→20, 2→25 and 3→30. An index of 4 or more, or a
        /// negative one, leaves the result at 0.
        /// </summary>
        private void RetrieveCurrentValue4Common(ICTuningConfigData dataSource, Int32 currentValueIndex, out UInt32 pCurrentValue)
        {
            Int32 originalIndex = 0;
            Boolean bIsCurrentValueFounded = false;
            Int32 max;
            Int32 incr;
            pCurrentValue = 0;
            foreach (var itemSource in dataSource.ValueRanges)
            {
                if (itemSource.BaseValue == itemSource.MaximumValue && itemSource.BaseValue == 0) { continue; }

                if (itemSource.Increment == 0 || itemSource.BaseValue == itemSource.MaximumValue)
                {
                    // A single-value range takes one position. On a match, the flag set here ends
                    // the range loop at the bottom of this iteration.
                    if (originalIndex == currentValueIndex)
                    {
                        pCurrentValue = itemSource.BaseValue;
                        bIsCurrentValueFounded = true;
                    }
                    else
                    {
                        originalIndex++;
                    }
                }//if (itemSource.Increment == 0 || itemSource.BaseValue == itemSource.MaximumValue)
                else
                {
                    Int32 baseV = ICEasyUnsignedValueConvert.ToInt32(itemSource.BaseValue);
                    max = ICEasyUnsignedValueConvert.ToInt32(itemSource.MaximumValue);
                    incr = ICEasyUnsignedValueConvert.ToInt32(itemSource.Increment);
                    // Values are walked as Int32 through ICEasyUnsignedValueConvert, and the step
                    // found is cast back to UInt32.
                    for (int i = baseV; i <= max; i+=incr)
                    {
                        if (originalIndex == currentValueIndex)
                        {
                            pCurrentValue = (UInt32)i;
                            bIsCurrentValueFounded = true;
                            break;
                        }
                        else
                        {
                            originalIndex++;
                        }
                    }
                }//else
                if (bIsCurrentValueFounded == true) { break; }
            }//foreach (var itemSource in dataSource.ValueRanges)
        }

        /// <summary>
        /// Walks the same positions as the common walk, for a DVID record. Steps are computed as
        /// offsets from a fixed 0x7FFFFFFF, and that amount is added back, which cancels under
        /// UInt32 wraparound. The value returned for step k of a range is therefore BaseValue + k ×
        /// Increment.
        /// </summary>
        private void RetrieveCurrentValue4DVIDBaseValue(ICTuningConfigData dataSource, Int32 currentValueIndex, out UInt32 pCurrentValue)
        {
            Int32 originalIndex = 0;
            Boolean bIsCurrentValueFounded = false;
            UInt32 magicNumber = 0x7FFFFFFF; //Garbage
            UInt32 calcValue;
            Int32 max;
            pCurrentValue = 0;
            // No ranges gives 0.
            if (dataSource.ValueRanges.Count == 0) { return; }

            foreach (var itemSource in dataSource.ValueRanges)
            {
                if (itemSource.BaseValue == itemSource.MaximumValue && itemSource.BaseValue == 0) { continue; }

                if (itemSource.Increment == 0 || itemSource.BaseValue == itemSource.MaximumValue)
                {
                    if (originalIndex == currentValueIndex)
                    {
                        pCurrentValue = itemSource.BaseValue;
                        bIsCurrentValueFounded = true;
                    }
                    else
                    {
                        originalIndex++;
                    }
                }//if (itemSource.Increment == 0 || itemSource.BaseValue == itemSource.MaximumValue)
                else
                {
                    calcValue = itemSource.BaseValue - magicNumber;
                    max = (int)(itemSource.MaximumValue - magicNumber);
                    for (int i = (int)calcValue; i <= max; i += (int)itemSource.Increment)
                    {
                        if (originalIndex == currentValueIndex)
                        {
                            pCurrentValue = (UInt32)i + magicNumber;
                            bIsCurrentValueFounded = true;
                            break;
                        }
                        else
                        {
                            originalIndex++;
                        }
                    }
                }//else
                if (bIsCurrentValueFounded == true) { break; }
            }//foreach (var itemSource in dataSource.ValueRanges)
        }

        //RetrieveCurrentValueBySorting: 因為頻率會有大小值關聯性的問題 所以需先排序後再設定值
        private void RetrieveCurrentValueBySorting(ICTuningConfigData dataSource, Int32 currentValueIndex, Boolean bSpecialIndexBase33MHZ, out UInt32 pCurrentValue)
        {
            // Collects every raw value the ranges produce into one list, drops duplicates, sorts
            // it ascending and returns the entry at currentValueIndex. An index outside the list,
            // including when nothing was collected, makes the List indexer throw
            // ArgumentOutOfRangeException, which ends the whole save conversion.
            pCurrentValue = 0;
            if (dataSource.ValueRanges.Count == 0) { return; }

            List<UInt32> listTemp = new List<UInt32>();
            foreach (var itemSource in dataSource.ValueRanges)
            {
                if (itemSource.MaximumValue != 0)
                {
                    if (itemSource.Increment == 0)
                    {
                        if (listTemp.IndexOf(itemSource.BaseValue) == -1) { listTemp.Add(itemSource.BaseValue); }
                        continue;
                    }
                    // A range with Increment 0 adds only its BaseValue; only a MaximumValue of 0
                    // skips the range.
                    for (UInt32 i = itemSource.BaseValue; i <= itemSource.MaximumValue; i += itemSource.Increment)
                    {
                        // With the special-index flag, a raw step ending in 2 or 9 is bumped by
                        // one, as in TranslateNumeric2ConfigData4SpecialIndex. Positions here
                        // therefore line up with the translator's sorted options as long as both
                        // produce the same set of distinct values.
                        if (bSpecialIndexBase33MHZ == true)
                        {
                            //bclk index 2/9 means 32.67 MHZ / 32.99 MHZ
                            if (i % 10 == 2 || 
                                i % 10 == 9) 
                            {
                                i++;
                            }
                        }

                        // Each raw value is kept once; the check is a linear IndexOf over the list
                        // built so far.
                        if (listTemp.Count > 0)
                        {
                            if (listTemp.IndexOf(i) != -1)//IndexOf: if not found return -1
                            {
                                continue;
                            }
                        }//if (listTemp.Count > 0)

                        listTemp.Add(i);
                    }
                }
            }//foreach (var itemSource in dataSource.ValueRanges)

            //order by
            listTemp.Sort();

            pCurrentValue = listTemp[currentValueIndex];
        }

        /// <summary>
        /// Formats a number with an optional unit after one space. With bSignSymbol set, only
        /// positive values get a leading '+': 0.05 with "V" gives "+0.05 V", 0 gives "0 V" and
        /// -0.05 gives "-0.05 V". Numbers use current-culture formatting.
        /// </summary>
        private void CombineString(float pSrcData, string unitString, Boolean bSignSymbol, out string pDestData)
        {
            if (unitString != null && unitString.Length > 0)
            {
                if (bSignSymbol == true)
                {
                    if (pSrcData > 0)
                    {
                        pDestData = string.Format("+{0} {1}", pSrcData, unitString);
                    }
                    else
                    {
                        pDestData = string.Format("{0} {1}", pSrcData, unitString);
                    }
                }//if (bSignSymbol == true)
                else
                {
                    pDestData = string.Format("{0} {1}", pSrcData, unitString);
                }
            }
            else
            {
                if (bSignSymbol == true)
                {
                    if (pSrcData > 0)
                    {
                        pDestData = string.Format("+{0}", pSrcData);
                    }
                    else
                    {
                        pDestData = pSrcData.ToString();
                    }
                }//if (bSignSymbol == true)
                else
                {
                    pDestData = pSrcData.ToString();
                }
            }
        }
    }
}
