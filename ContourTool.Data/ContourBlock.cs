/*
 * Holds one block of contour lines together with block-level metadata (origin, north angle,
 * distortion coefficient, data unit) and per-value and per-group display attributes, and carries
 * out the editing operations on that block. Most edit methods are paired with an Undo method. The
 * Undo method either applies the inverse transform or writes back points, contours or lists that
 * the caller saved before the forward call. Whether a contour is displayed depends on three things
 * together: the value attribute list, the group attribute list and the optional IsViewGroupMethod
 * delegate. Selection and clipping act only on contours whose display state matches the request.
 * Contours are addressed by their index in Contours, so any method that inserts or removes a
 * contour shifts the indexes of the contours after it.
 */
using System;
using System.Collections.Generic;

namespace ContourTool.Data
{
    /// <summary>
    /// 等値線データブロッククラス
    /// </summary>
    /// <remarks>
    /// <para>等値線ファイルの1ブロック分のデータを扱うクラスです。</para>
    /// </remarks>
    [Serializable]
    public class ContourBlock : ICloneable
    {
        /// <summary>
        /// 等値線表示グループ
        /// </summary>
        public SortedList<int, bool> ViewGroups2 = new SortedList<int, bool>();

        /// <summary>
        /// 値属性管理リスト:Keyに値を指定して値属性の参照を行う
        /// </summary>
        SortedList<double, int> ValueAttrList = new SortedList<double, int>();

        /// <summary>
        /// グループ属性管理リスト:Keyに値を指定してグループ属性の参照を行う
        /// </summary>
        private SortedList<int, int> GroupNoAttrList = new SortedList<int, int>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="source">コンテストブロックコピー元</param>
        public ContourBlock(ContourBlock source)
        {
            // The copy constructor gives the new block its own attribute lists and ViewGroups2, so
            // changing visibility on the copy leaves the source unchanged. How deeply the contours
            // are duplicated depends on the ContourCollection copy constructor. IsViewGroupMethod
            // is not copied, so the new block's IsViewGroup returns true for every group until a
            // delegate is assigned.
            Contours = new ContourCollection(source.Contours);
            Grouped = source.Grouped;
            SetOrigin = source.SetOrigin;
            Origin = source.Origin;
            SetNorthAngle = source.SetNorthAngle;
            NorthAngle = source.NorthAngle;
            SetKei = source.SetKei;
            Kei = source.Kei;
            DataUnit = source.DataUnit;
            // New SortedList instances are built from the source's entries, and their keys and
            // values are value types. Adding or removing entries on either block afterwards does
            // not show up in the other.
            ValueAttrList = new SortedList<double, int>(source.ValueAttrList);
            GroupNoAttrList = new SortedList<int, int>(source.GroupNoAttrList);
            ViewGroups2 = new SortedList<int, bool>(source.ViewGroups2);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="collection">初期値としてコンテストの入ったコレクション</param>
        public ContourBlock(IEnumerable<Contour> collection)
        {
            // Only Contours is filled here. The attribute lists start empty, so every value and
            // group reads as shown, and the flag and metadata properties keep their type defaults.
            Contours = new ContourCollection(collection);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="capacity">初期容量</param>
        public ContourBlock(int capacity = 0)
        {
            // Starts with an empty contour collection using the given capacity; the parameterless
            // form passes 0.
            Contours = new ContourCollection(capacity);
        }

        /// <summary>
        /// ブロック全体のデータ保持数を返します。
        /// </summary>
        public int PointCount
        {
            get
            {
                // Sums the point counts of all contours, and an empty block gives 0. A closing
                // point that repeats the first point is counted like any other point.
                int pointCount = 0;

                for (int i = 0; i < Contours.Count; i++)
                {
                    pointCount += Contours[i].Points.Count;
                }

                return pointCount;
            }
        }

        /// <summary>
        /// ブロック全体の最大線長を返します。
        /// </summary>
        public int MaxLinePointCount
        {
            get
            {
                // Keeps the largest single-contour point count seen so far. Starting at 0 means an
                // empty block, or one whose contours have no points, returns 0.
                int contourMaxcount = 0;
                for (int j = 0; j < Contours.Count; j++)
                {
                    contourMaxcount = Math.Max(contourMaxcount, Contours[j].Points.Count);
                }

                return contourMaxcount;
            }
        }

        /// <summary>等値線が表示状態かどうかを返します</summary>
        /// <param name="aValue">等値線値</param>
        /// <returns>等値線が表示状態ならtrue</returns>
        public bool IsValueShowed(double aValue)
        {
            // A value with no entry in ValueAttrList has attribute 0 and is therefore shown; only
            // an entry with the Hide bit set hides it. Lookup uses exact double equality, so 10.0
            // and 10.0000001 are separate keys.
            int attr = 0;
            if (ValueAttrList.ContainsKey(aValue))
            {
                attr = ValueAttrList[aValue];
            }
            return ((attr & (int)AttrMask.Hide) == 0);
        }

        // 属性列挙型属性マスク
        private enum AttrMask
        {
            /// <summary>
            /// Bit flag stored in both attribute lists. A set bit means hidden, and the fully clear
            /// state is represented by having no entry at all.
            /// </summary>
            Hide = 0x01, // 非表示
        }

        /// <summary>等値線の表示属性を変更します</summary>
        /// <param name="aValue">値</param>
        /// <param name="show">表示ならtrue</param>
        public void ChangeContourShowed(double aValue, bool show)
        {
            // Reads the current attribute bits (0 when there is no entry), sets or clears only the
            // Hide bit, then stores the result. This method never stores a zero attribute: a value
            // that becomes fully clear is removed, and showing a value with no entry adds nothing.
            // Example: hiding 5.0 adds 5.0→1; showing it again computes 0 and removes the entry.
            int attr = 0;
            bool containKey = ValueAttrList.ContainsKey(aValue);
            if (containKey)
            {
                attr = ValueAttrList[aValue];
            }
            if (show)
            {
                // Only the Hide bit is cleared, so any other bits stored for the value would
                // survive; with Hide as the only defined bit, the result here is 0.
                attr &= ~(int)AttrMask.Hide;
            }
            else
            {
                attr |= (int)AttrMask.Hide;
            }
            if (containKey)
            {
                if (attr != 0)
                {
                    ValueAttrList[aValue] = attr;
                }
                else
                {
                    ValueAttrList.Remove(aValue);
                }
            }
            else
            {
                if (attr != 0)
                {
                    ValueAttrList.Add(aValue, attr);
                }
            }
        }

        /// <summary>等値線の表示属性の辞書(等値線値-表示フラグ)を返す。(属性で管理している)</summary>
        public SortedList<double, bool> ViewValues
        {
            get
            {
                // Builds the map from the contours present right now. Each distinct contour value
                // appears once, in ascending order, paired with its IsValueShowed result. A hidden
                // value with no remaining contour is not listed, even though its entry stays in
                // ValueAttrList.
                SortedList<double, bool> list = new SortedList<double, bool>();
                for (int i = 0; i < Contours.Count; i++)
                {
                    if (!list.ContainsKey(Contours[i].Value))
                    {
                        list.Add(Contours[i].Value, IsValueShowed(Contours[i].Value));
                    }
                }
                return list;
            }
            set
            {
                // Applies each pair through ChangeContourShowed. Values missing from the given
                // list keep whatever attribute they already had, so assigning merges into the
                // existing state rather than replacing it.
                foreach (KeyValuePair<double, bool> item in value)
                {
                    ChangeContourShowed(item.Key, item.Value);
                }
            }
        }

        /// <summary>等値線の値のリストを返す。(属性で管理しているので、ここで取得しているのはすべての等値線の値＝実際に使用している値ではない。)</summary>
        public IList<double> ValueList
        {
            get
            {
                // Rebuilds ViewValues on every access and returns its keys. The list is ascending,
                // has no duplicates, and is a snapshot of a map that nothing else holds, so it
                // does not follow later edits.
                return ViewValues.Keys;
            }
        }

        /// <summary>グループが表示状態かどうかを返します</summary>
        /// <param name="groupNo">グループ番号</param>
        /// <returns>グループが表示状態ならtrue</returns>
        public bool IsGroupShowed(int groupNo)
        {
            // Same rule as IsValueShowed, keyed by group number: a missing entry means the group
            // is shown.
            int attr = 0;
            if (GroupNoAttrList.ContainsKey(groupNo))
            {
                attr = GroupNoAttrList[groupNo];
            }
            return ((attr & (int)AttrMask.Hide) == 0);
        }

        /// <summary>グループの表示属性を変更します</summary>
        /// <param name="groupNo">グループ番号</param>
        /// <param name="show">表示ならtrue</param>
        public void ChangeGroupNoShowed(int groupNo, bool show)
        {
            // Same bookkeeping as ChangeContourShowed applied to GroupNoAttrList. An entry exists
            // only while the group's attribute is non-zero. Example: hiding group 3 adds 3→1, and
            // showing it again removes the entry.
            int attr = 0;
            bool containKey = GroupNoAttrList.ContainsKey(groupNo);
            if (containKey)
            {
                attr = GroupNoAttrList[groupNo];
            }
            if (show)
            {
                attr &= ~(int)AttrMask.Hide;
            }
            else
            {
                attr |= (int)AttrMask.Hide;
            }
            if (containKey)
            {
                if (attr != 0)
                {
                    GroupNoAttrList[groupNo] = attr;
                }
                else
                {
                    GroupNoAttrList.Remove(groupNo);
                }
            }
            else
            {
                if (attr != 0)
                {
                    GroupNoAttrList.Add(groupNo, attr);
                }
            }
        }

        /// <summary>グループの表示属性を返す。(属性で管理している)</summary>
        public SortedList<int, bool> ViewGroups
        {
            get
            {
                // Lists each group number used by at least one current contour, ascending, with
                // its attribute-based shown flag. Attribute entries for groups that no contour
                // uses are left out.
                SortedList<int, bool> list = new SortedList<int, bool>();
                for (int i = 0; i < Contours.Count; i++)
                {
                    if (!list.ContainsKey(Contours[i].GroupNo))
                    {
                        list.Add(Contours[i].GroupNo, IsGroupShowed(Contours[i].GroupNo));
                    }
                }
                return list;
            }
            set
            {
                // Updates only the listed groups through ChangeGroupNoShowed, so groups missing
                // from the given list keep their current attribute.
                foreach (KeyValuePair<int, bool> item in value)
                {
                    ChangeGroupNoShowed(item.Key, item.Value);
                }
            }
        }

        /// <summary>グループ番号のリストを返す。(属性で管理しているので、ここで取得しているのはすべての等値線のグループ番号＝実際に使用しているグループ番号ではない。</summary>
        public IList<int> GroupNoList
        {
            get
            {
                // A fresh, ascending, duplicate-free list of the group numbers currently used by
                // contours, rebuilt on every access.
                return ViewGroups.Keys;
            }
        }

        // ジオメトリ系の関数=========================================
        /// <value>等値線データブロックのデータ範囲を返します。</value>
        public double[] Range
        {
            get
            {
                // Delegates to the bounds of the contour collection; the layout of the returned
                // array is defined by that Bounds type.
                return Contours.Bounds.Range;
            }
        }

        /// <summary>
        /// データブロックをクリアします。
        /// </summary>
        public void Clear()
        {
            // Resets the flags to false, the numbers to 0, the origin to PointD.Empty and the unit
            // to cm. Then it empties the contours and all three display lists. IsViewGroupMethod
            // is left as it is.
            Grouped = false;
            SetOrigin = false;
            Origin = PointD.Empty;
            SetNorthAngle = false;
            NorthAngle = 0.0;
            SetKei = false;
            Kei = 0;
            DataUnit = DataUnitEnum.cm;

            Contours.Clear();
            ValueAttrList.Clear();
            GroupNoAttrList.Clear();
            ViewGroups2.Clear();
        }

        /// <summary>
        /// データブロックの参照のみをコピーします。
        /// </summary>
        public void ShallowCopy(ContourBlock block)
        {
            // Copies the metadata by value, but afterwards Contours, ValueAttrList and
            // GroupNoAttrList are the same objects as in block. Any edit or visibility change made
            // through either block is therefore seen by both. ViewGroups2 is not taken over; this
            // block keeps its own.
            Grouped = block.Grouped;
            SetOrigin = block.SetOrigin;
            Origin = block.Origin;
            SetNorthAngle = block.SetNorthAngle;
            NorthAngle = block.NorthAngle;
            SetKei = block.SetKei;
            Kei = block.Kei;
            DataUnit = block.DataUnit;
            Contours = block.Contours;
            ValueAttrList = block.ValueAttrList;
            GroupNoAttrList = block.GroupNoAttrList;
        }

        /// <summary>
        /// データブロックのディープコピーを作成します。
        /// </summary>
        public object Clone()
        {
            // Goes through the copy constructor, so the clone has separate display lists and no
            // IsViewGroupMethod.
            return new ContourBlock(this);
        }

        /// <summary>
        /// 等値線とポイントをソートする
        /// </summary>
        public void Sort()
        {
            // Each contour is put into a SortedList under a ContourKey built from its value, its
            // group number and its current index, and the order comes from ContourKey's
            // comparison. The collection is then emptied and refilled in key order, so contour
            // indexes saved before the call no longer point to the same contours. The point lists
            // inside the contours are not touched here.
            SortedList<ContourKey, Contour> tempList = new SortedList<ContourKey, Contour>(Contours.Count);
            for (int i = 0; i < Contours.Count; i++)
            {
                Contour l = Contours[i];
                tempList.Add(new ContourKey(l.Value, l.GroupNo, i), l);
            }
            Contours.Clear();
            foreach (Contour l in tempList.Values)
            {
                Contours.Add(l);
            }
        }

        /// <summary>指定したグループが表示状態かどうかを返します</summary>
        /// <param name="groupNo">グループ番号</param>
        /// <returns>等値線のグループが表示状態ならtrue</returns>
        public bool IsViewGroup(int groupNo)
        {
            // With no delegate assigned, every group counts as visible. Selection and clipping
            // combine this check with IsValueShowed and IsGroupShowed.
            if (IsViewGroupMethod != null)
            {
                return IsViewGroupMethod(groupNo);
            }
            else
            {
                return true;
            }
        }

        /// <summary>閉じた形の等高線かどうかを返します</summary>
        public bool IsLoopContour(int aContourIndex)
        {
            // Returns the IsLoop flag of the contour's point collection; the index must lie inside
            // Contours.
            return Contours[aContourIndex].Points.IsLoop;
        }

        /// <summary>指定した表示/非表示でポイントの選択を行い、選択した指定データ座標に対する距離と indexを返します</summary>
        /// <param name="aContourIndex">等値線</param>
        /// <param name="aRefPoint">参照ポイント</param>
        /// <param name="aValidSelectDist">選択処理の有効な距離</param>
        /// <param name="aSelectDisplay">表示状態だけを選択する場合はtrue</param>
        private IList<SelectKey> DoSelect(int aContourIndex, PointD aRefPoint, double aValidSelectDist, bool aSelectDisplay)
        {
            // The int stored with each key is only a running counter. What callers use is the key
            // list, which comes back in SelectKey order.
            SortedList<SelectKey, int> slist = new SortedList<SelectKey, int>();

            Contour l = Contours[aContourIndex];
            // A contour counts as displayed only if its value attribute, its group attribute and
            // the IsViewGroup delegate all allow it. Comparing this with aSelectDisplay picks
            // displayed contours when true and hidden ones when false. A contour in the other
            // state gives an empty result.
            bool disp = IsValueShowed(l.Value) && IsGroupShowed(l.GroupNo) && IsViewGroup(l.GroupNo);
            if (aSelectDisplay == disp)
            {
                int j2 = 0;
                for (int j = 0; j < l.Points.Count; j++)
                {
                    PointD p = l.Points[j];
                    double pdist = aRefPoint.Distance(p);
                    // The comparison is strict: a point exactly at aValidSelectDist is not
                    // selected, and a radius of 0 or less selects nothing.
                    if (pdist < aValidSelectDist)
                    {
                        slist.Add(new SelectKey(pdist, aContourIndex, j), j2++);
                    }
                }
            }

            return slist.Keys;
        }

        /// <summary>指定した表示/非表示でポイントの選択を行い、選択した指定データ座標に対する距離とindexとを返します</summary>
        /// <param name="aRefPoint">参照ポイント</param>
        /// <param name="aValidSelectDist">選択処理の有効な距離</param>
        /// <param name="aSelectDisplay">表示状態だけを選択する場合はtrue</param>
        private IList<SelectKey> DoSelect(PointD aRefPoint, double aValidSelectDist, bool aSelectDisplay,
            bool aSelectLine = false, int aSelectPointCount = -1)
        {
            SortedList<SelectKey, int> slist = new SortedList<SelectKey, int>();

            for (int i = 0; i < Contours.Count; i++)
            {
                Contour l = Contours[i];
                bool disp = IsValueShowed(l.Value) && IsGroupShowed(l.GroupNo) && IsViewGroup(l.GroupNo);
                if (aSelectDisplay == disp)
                {
                    // A negative aSelectPointCount (the default -1) turns the point-count filter
                    // off. A value of 0 or more keeps only contours with exactly that many points.
                    if (aSelectPointCount < 0 || l.Points.Count == aSelectPointCount)
                    {
                        int j2 = 0;
                        for (int j = 0; j < l.Points.Count; j++)
                        {
                            PointD p = l.Points[j];
                            double pdist = aRefPoint.Distance(p);
                            if (pdist < aValidSelectDist)
                            {
                                slist.Add(new SelectKey(pdist, i, j), j2++);
                                // 表示の一番手前にあるラインだけを拾う
                                if (aSelectDisplay)
                                {
                                    // For displayed contours the scan of a contour stops at its
                                    // first point inside the radius, walking from index 0. That
                                    // point is not necessarily the contour's closest one, and each
                                    // displayed contour contributes at most one key. Hidden
                                    // contours contribute every point in range.
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return slist.Keys;
        }

        /// <summary>指定した表示/非表示の指定データ座標に対する距離とindexとを返します(検索半径が同じ場合に複数の解を求める時に使用)</summary>
        /// <remarks>解を一点のみに求めると検索半径が同じ場合に偏ってしまう可能性もあるため．</remarks>
        /// <param name="aRefPoint">参照ポイント</param>
        /// <param name="aValidSelectDist">選択処理の有効な距離</param>
        /// <param name="aSelectDisplay">表示状態だけを対象とする場合はtrue</param>
        public List<int[]> SelectNearestPoints(PointD aRefPoint, double aValidSelectDist, bool aSelectDisplay)
        {
            // 検索
            IList<SelectKey> slist = DoSelect(aRefPoint, aValidSelectDist, aSelectDisplay);

            // Walks the keys in SelectKey order and keeps those whose distance equals the first
            // key's distance, ending at the first different distance. This relies on SelectKey
            // ordering keys by distance first. Ties use exact double equality: distances 1.5, 1.5,
            // 2.0 give two results, while 1.5 and 1.5000001 give one. Nothing in range gives an
            // empty list.
            List<int[]> resultPointNo = new List<int[]>();
            // 最短距離を求める
            bool first = true;
            double minDist = 0;
            foreach (SelectKey key in slist)
            {
                if (first)
                {
                    first = false;
                    minDist = key.Distance;
                }

                // 最短以外は飛ばす
                if (minDist != key.Distance)
                {
                    break;
                }

                resultPointNo.Add(key.IndexArray);
            }

            return resultPointNo;
        }

        /// <summary>指定した表示/非表示の指定データ座標に対する距離とindexとを返します(検索半径が同じ場合に複数の解を求める時に使用)</summary>
        /// <remarks>解を一点のみに求めると検索半径が同じ場合に偏ってしまう可能性もあるため．</remarks>
        /// <param name="aContourIndex">等値線</param>
        /// <param name="aRefPoint">参照ポイント</param>
        /// <param name="aValidSelectDist">選択処理の有効な距離</param>
        /// <param name="aSelectDisplay">表示状態だけを対象とする場合はtrue</param>
        public List<int[]> SelectNearestPoints(int aContourIndex, PointD aRefPoint, double aValidSelectDist, bool aSelectDisplay)
        {
            // 検索
            IList<SelectKey> slist = DoSelect(aContourIndex, aRefPoint, aValidSelectDist, aSelectDisplay);

            // Same tie rule, limited to one contour. Because this DoSelect overload does not stop
            // early, every point of the contour within the radius is a candidate, not only the
            // first one.
            List<int[]> resultPointNo = new List<int[]>();
            // 最短距離を求める
            bool first = true;
            double minDist = 0;
            foreach (SelectKey key in slist)
            {
                if (first)
                {
                    first = false;
                    minDist = key.Distance;
                }

                // 最短以外は飛ばす
                if (minDist != key.Distance)
                {
                    break;
                }

                resultPointNo.Add(key.IndexArray);
            }

            return resultPointNo;
        }

        /// <summary>指定した表示/非表示の指定データ座標に対する距離とindexとを返します(検索半径が同じ場合に複数の解を求める時に使用)</summary>
        /// <remarks>解を一点のみに求めると検索半径が同じ場合に偏ってしまう可能性もあるため．</remarks>
        /// <param name="aGroupNos">等値線グループ番号リスト</param>
        /// <param name="aRefPoint">参照ポイント</param>
        /// <param name="aValidSelectDist">選択処理の有効な距離</param>
        /// <param name="aSelectDisplay">表示状態だけを対象とする場合はtrue</param>
        public List<int[]> SelectNearestPoints(List<int> aGroupNos, PointD aRefPoint, double aValidSelectDist, bool aSelectDisplay)
        {
            // 検索
            IList<SelectKey> slist = DoSelect(aRefPoint, aValidSelectDist, aSelectDisplay);

            // The group filter is applied after the search, so the minimum is taken among keys
            // whose contour group is in aGroupNos. Keys from other groups are skipped without
            // ending the loop. An empty aGroupNos gives an empty list.
            List<int[]> resultPointNo = new List<int[]>();
            // 最短距離を求める
            bool first = true;
            double minDist = 0;
            foreach (SelectKey key in slist)
            {
                int groupNo = Contours[key.ContourIndex].GroupNo;
                bool b = false;
                for (int i = 0; i < aGroupNos.Count; i++)
                {
                    if (aGroupNos[i] == groupNo)
                    {
                        b = true;
                        break;
                    }
                }
                if (b)
                {
                    if (first)
                    {
                        first = false;
                        minDist = key.Distance;
                    }

                    // 最短以外は飛ばす
                    if (minDist != key.Distance)
                    {
                        break;
                    }

                    resultPointNo.Add(key.IndexArray);
                }
            }

            return resultPointNo;
        }

        /// <summary>指定した表示/非表示の等値線を探す</summary>
        /// <param name="aRefPoint">参照ポイント</param>
        /// <param name="aValidSelectDist">選択処理の有効な距離</param>
        /// <param name="aSelectDisplay">表示状態だけを対象とする場合はtrue</param>
        /// <param name="aSelectPointCount">選択する等値線の点数；指定しない場合は-1</param>
        public List<int[]> SelectContours(PointD aRefPoint, double aValidSelectDist, bool aSelectDisplay, int aSelectPointCount = -1)
        {
            // 検索
            IList<SelectKey> slist = DoSelect(aRefPoint, aValidSelectDist, aSelectDisplay, 
                true, aSelectPointCount);

            // Turns each key into a pair of contour index and 0. With aSelectDisplay true, each
            // contour yields at most one pair. With false, a hidden contour yields one pair per
            // point inside the radius, so the same index can appear several times.
            List<int[]> resultPointNo = new List<int[]>();
            foreach (SelectKey key in slist)
            {
                resultPointNo.Add(new int[] { key.ContourIndex, 0 });
            }

            return resultPointNo;
        }

        /// <summary>指定した表示/非表示で点の選択を行い、選択した指定データ座標に対する距離とindexとを返します</summary>
        /// <param name="aRefPoint">参照ポイント</param>
        /// <param name="aValidSelectDist">選択処理の有効な距離</param>
        /// <param name="aSelectDisplay">表示状態だけを対象とする場合はtrue</param>
        public List<int[]> SelectPoints(PointD aRefPoint, double aValidSelectDist, bool aSelectDisplay)
        {
            // 検索
            IList<SelectKey> slist = DoSelect(aRefPoint, aValidSelectDist, aSelectDisplay);

            // Returns every hit in SelectKey order, not only the nearest. For displayed contours
            // that means one point per contour.
            List<int[]> resultPointNo = new List<int[]>();
            foreach (SelectKey key in slist)
            {
                resultPointNo.Add(key.IndexArray);
            }

            return resultPointNo;
        }

        /// <summary>指定した表示/非表示の点を探す</summary>
        /// <param name="aContourIndex">等値線</param>
        /// <param name="aRefPoint">参照ポイント</param>
        /// <param name="aValidSelectDist">選択処理の有効な距離</param>
        /// <param name="aSelectDisplay">表示状態だけを対象とする場合はtrue</param>
        public List<int[]> SelectPoints(int aContourIndex, PointD aRefPoint, double aValidSelectDist, bool aSelectDisplay)
        {
            // 検索
            IList<SelectKey> slist = DoSelect(aContourIndex, aRefPoint, aValidSelectDist, aSelectDisplay);

            // Returns all points of the given contour within the radius, provided the contour's
            // display state matches aSelectDisplay; otherwise the list is empty.
            List<int[]> resultPointNo = new List<int[]>();
            foreach (SelectKey key in slist)
            {
                resultPointNo.Add(key.IndexArray);
            }

            return resultPointNo;
        }

        /// <summary>挿入可能なポイントであるかどうかを返します</summary>
        /// <param name="aContourindex">等値線</param>
        /// <param name="aPointindex">ポイント</param>
        /// <param name="aPointL">挿入しようとしている座標（LP_DL）</param>
        public bool ValidInsertPoint(int aContourindex, int aPointindex, PointD aPointL)
        {
            // Checks the point at aPointindex and its two neighbours, clamped to the contour's
            // ends. Insertion is refused if any of them lies closer than 0.01 to aPointL. Example:
            // aPointindex 0 on a 5-point contour checks indexes 0 and 1 only.
            int s = Math.Max(0, aPointindex - 1);
            int t = Math.Min(Contours[aContourindex].Points.Count - 1, aPointindex + 1);

            for (int j = s; j <= t; j++)
            {
                if (Contours[aContourindex].Points[j].Distance(aPointL) < 0.01) return false;
            }

            return true;
        }

        /// <summary>挿入可能な等値線上であるかどうかを返す。</summary>
        /// <param name="aContourindex">等値線</param>
        /// <param name="aPointindex">ポイント</param>
        /// <param name="aPointL">挿入しようとしている座標</param>
        /// <param name="aValidSelectDist">挿入処理の有効な半径</param>
        public bool ValidNextInsertPointOnContour(int aContourindex, int aPointindex, PointD aPointL, double aValidSelectDist)
        {
            // Uses the segment from aPointindex to aPointindex + 1, so aPointindex can be at most
            // the point count minus 2.
            PointD p1 = Contours[aContourindex].Points[aPointindex];
            PointD p2 = Contours[aContourindex].Points[aPointindex + 1];
            // A zero-length segment is rejected here, before the division on the next line would
            // divide by zero.
            if (p1.Distance(p2) == 0) return false;
            // rate is the distance from p1 to aPointL as a fraction of the segment length. A rate
            // of 1 or more means aPointL is at least a full segment length from p1, and the method
            // returns false. Example: p1 (0,0), p2 (10,0) and aPointL (3,0.5) give about 3.04 / 10
            // = 0.304.
            double rate = p1.Distance(aPointL) / p1.Distance(p2);
            if (rate < 1)
            {
                // p is produced by Tool.Zoom from that fraction and the two segment ends. The
                // insertion is accepted only if p lies within aValidSelectDist of aPointL and is
                // not within 0.01 of either end of the segment.
                PointD p = Tool.Zoom(rate, p1, p2);
                if (p.Distance(aPointL) < aValidSelectDist)
                {
                    if (p1.Distance(p) < 0.01 || p2.Distance(p) < 0.01)
                    {
                        return false;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>等値線上でポイント挿入可能なポイントを取得</summary>
        /// <param name="aContourIndex">等値線</param>
        /// <param name="aPointIndex">ポイント</param>
        /// <param name="aPointL">挿入しようとしている座標</param>
        public PointD GetNextInsertPointOnContour(int aContourIndex, int aPointIndex, PointD aPointL)
        {
            // Computes the same fraction and Tool.Zoom point as ValidNextInsertPointOnContour, but
            // without any of its checks, including the one for a zero-length segment.
            PointD p1 = Contours[aContourIndex].Points[aPointIndex];
            PointD p2 = Contours[aContourIndex].Points[aPointIndex + 1];
            double rate = p1.Distance(aPointL) / p1.Distance(p2);
            return Tool.Zoom(rate, p1, p2);
        }

        /// <summary>ポイントを挿入する</summary>
        /// <param name="aContourIndex">等値線</param>
        /// <param name="aPointIndex">ポイント</param>
        /// <param name="aPointL">挿入座標</param>
        public void InsertPoint(int aContourIndex, int aPointIndex, PointD aPointL)
        {
            // The point at aPointIndex and every point after it move up one position.
            // UndoInsertPoint removes at the same index, so both calls take the same indexes.
            Contours[aContourIndex].Points.Insert(aPointIndex, aPointL);
        }

        /// <summary>ポイント挿入を元に戻す</summary>
        /// <param name="aContourIndex">等値線</param>
        /// <param name="aPointIndex">ポイント</param>
        public void UndoInsertPoint(int aContourIndex, int aPointIndex)
        {
            Contours[aContourIndex].Points.RemoveAt(aPointIndex);
        }

        /// <summary>指定点にある座標と新たな座標を交換する</summary>
        /// <param name="aContourIndex">等値線</param>
        /// <param name="aPointIndex">ポイント</param>
        /// <param name="aPointL">座標（L P_DL）</param>
        private void SetPoint(int aContourIndex, int aPointIndex, PointD aPointL)
        {
            // SetPoint and UndoSetPoint assign in the same way; the undo simply receives the
            // coordinate that was there before.
            Contours[aContourIndex].Points[aPointIndex] = aPointL;
        }

        /// <summary>指定点にある座標を交換を取り消して戻す</summary>
        /// <param name="aContourIndex">等値線</param>
        /// <param name="aPointIndex">ポイント</param>
        /// <param name="aPointL">座標</param>
        private void UndoSetPoint(int aContourIndex, int aPointIndex, PointD aPointL)
        {
            Contours[aContourIndex].Points[aPointIndex] = aPointL;
        }

        /// <summary>指定ポイント間の距離を変更する</summary>
        /// <param name="aContourIndex">等値線</param>
        /// <param name="aPointIndex">ポイント</param>
        /// <param name="aNextPointIndex">次のポイント</param>
        /// <param name="aDistance">距離</param>
        public void ChangeDistance(int aContourIndex, int aPointIndex, int aNextPointIndex, double aDistance)
        {
            // Only the point at aNextPointIndex moves. rate is the requested distance divided by
            // the current distance, and the new point comes from Tool.Zoom with that rate relative
            // to p1 and p2. Coincident points make the current distance 0, so the division yields
            // an infinite rate or NaN.
            PointD p1 = Contours[aContourIndex].Points[aPointIndex];
            PointD p2 = Contours[aContourIndex].Points[aNextPointIndex];
            double rate = aDistance / p2.Distance(p1);
            PointD p = Tool.Zoom(rate, p1, p2);
            Contours[aContourIndex].Points[aNextPointIndex] = p;
        }

        /// <summary>指定ポイント間の距離を変更を取り消して戻す</summary>
        /// <param name="aContourIndex">等値線</param>
        /// <param name="aNextPointIndex">次のポイント</param>
        /// <param name="aPointL">座標</param>
        public void UndoChangeDistance(int aContourIndex, int aNextPointIndex, PointD aPointL)
        {
            // Restores by overwriting, so the caller keeps the point's coordinate from before
            // ChangeDistance.
            Contours[aContourIndex].Points[aNextPointIndex] = aPointL;
        }

        /// <summary>指定ポイント間で次のライン角度を変更する</summary>
        /// <param name="aContourIndex">等値線</param>
        /// <param name="aPointIndex">ポイント</param>
        /// <param name="aNextPointIndex">次のポイント</param>
        /// <param name="aAngle">角度</param>
        public void ChangeAngle(int aContourIndex, int aPointIndex, int aNextPointIndex, double aAngle)
        {
            // The third index continues in the same direction as the step from aPointIndex to
            // aNextPointIndex. For example, 3 and 4 give 5, and 4 and 3 give 2, so the method
            // works in either direction along the contour.
            int nextNextIndex = aNextPointIndex + (aNextPointIndex - aPointIndex);
            PointD p1 = Contours[aContourIndex].Points[aPointIndex];
            PointD p2 = Contours[aContourIndex].Points[aNextPointIndex];
            PointD p3 = Contours[aContourIndex].Points[nextNextIndex];
            // dt1 and dt2 are the directions of the two segments as returned by PointD.GetAngle.
            // p3 is rotated about p2 by aAngle - (180 - dt1 + dt2), while p1 and p2 stay where
            // they are.
            double dt1 = PointD.GetAngle(p1.X, p1.Y, p2.X, p2.Y);
            double dt2 = PointD.GetAngle(p2.X, p2.Y, p3.X, p3.Y);
            PointD p = Tool.RotateAt(aAngle - (180 - dt1 + dt2), p2, p3);
            Contours[aContourIndex].Points[nextNextIndex] = p;
        }

        /// <summary>指定ポイント間で次のライン角度を変更を取り消して戻す</summary>
        /// <param name="aContourIndex">等値線</param>
        /// <param name="aPointIndex">ポイント</param>
        /// <param name="aNextPointIndex">次のポイント</param>
        /// <param name="aPointL">座標</param>
        public void UndoChangeAngle(int aContourIndex, int aPointIndex, int aNextPointIndex, PointD aPointL)
        {
            // Recomputes the same third index. Pass the same two indexes as to ChangeAngle,
            // together with that point's coordinate saved before the call.
            int nextNextIndex = aNextPointIndex + (aNextPointIndex - aPointIndex);
            Contours[aContourIndex].Points[nextNextIndex] = aPointL;
        }

        /// <summary>指定ポイント間のラインの角度を変更する</summary>
        /// <param name="aContourIndex">等値線</param>
        /// <param name="aPointIndex">ポイント</param>
        /// <param name="aNextPointIndex">次のポイント</param>
        /// <param name="aAngle">角度</param>
        public void ChangeSlope(int aContourIndex, int aPointIndex, int aNextPointIndex, double aAngle)
        {
            PointD p1 = Contours[aContourIndex].Points[aPointIndex];
            PointD p2 = Contours[aContourIndex].Points[aNextPointIndex];
            // The rotation amount is the difference between aAngle and the segment's current
            // direction dt. p1 stays fixed, and only the point at aNextPointIndex is rewritten.
            double dt = PointD.GetAngle(p1.X, p1.Y, p2.X, p2.Y);
            PointD p = Tool.RotateAt(aAngle - dt, p1, p2);
            Contours[aContourIndex].Points[aNextPointIndex] = p;
        }

        /// <summary>指定ポイント間のラインの角度を変更を取り消して戻す</summary>
        /// <param name="aContourIndex">等高線</param>
        /// <param name="aNextPointIndex">次のポイント</param>
        /// <param name="aPointL">座標</param>
        public void UndoChangeSlope(int aContourIndex, int aNextPointIndex, PointD aPointL)
        {
            // Restores by overwriting with the coordinate saved before ChangeSlope.
            Contours[aContourIndex].Points[aNextPointIndex] = aPointL;
        }

        /// <summary>等値線を指定して2線状の交点にポイントを追加する</summary>
        /// <param name="aContourIndex1">等値線1</param>
        /// <param name="aContourIndex2">等値線2</param>
        public void AddCrossPoints(int aContourIndex1, int aContourIndex2)
        {
            // Finds every crossing between segments of the two contours and queues those that are
            // not already vertices of the contour concerned. The insertions happen after the
            // search, so segment indexes stay valid while searching. Both contours are changed in
            // place.
            Contour l1 = Contours[aContourIndex1];
            Contour l2 = Contours[aContourIndex2];
            SortedList<string, PointD> slist1 = new SortedList<string, PointD>();
            SortedList<string, PointD> slist2 = new SortedList<string, PointD>();

            int j1 = 0;
            int j2 = 0;
            for (int i = 0; i < l1.Points.Count - 1; i++)
            {
                for (int j = 0; j < l2.Points.Count - 1; j++)
                {
                    PointD crossPoint = Tool.CrossPoint(l1.Points[i], l1.Points[i + 1], l2.Points[j], l2.Points[j + 1]);
                    if (!crossPoint.IsEmpty)
                    {
                        // 交点が構成点上にだった場合は構成点を挿入しない(２等値線が同一線分に形状する場合交点でソートすると不整合になる)
                        bool b1 = !(crossPoint == l1.Points[i] || crossPoint == l1.Points[i + 1]);
                        bool b2 = !(crossPoint == l2.Points[j] || crossPoint == l2.Points[j + 1]);
                        double dist1 = l1.Points[i].Distance(crossPoint);
                        double dist2 = l2.Points[j].Distance(crossPoint);
                        if (b1)
                        {
                            // The key orders queued points by segment index (five digits,
                            // zero-padded), then by distance from the segment start
                            // (right-aligned, two decimals), then by a running counter that keeps
                            // keys unique. Distances equal after rounding fall back to discovery
                            // order. The layout holds while indexes stay below 100000 and the
                            // distance text fits in ten characters.
                            slist1.Add(string.Format("{0:d5}{1,10:F2}{2:d10}", i, dist1, j1++), crossPoint);
                        }
                        if (b2)
                        {
                            slist2.Add(string.Format("{0:d5}{1,10:F2}{2:d10}", j, dist2, j2++), crossPoint);
                        }
                    }
                }
            }

            int sc1 = 0;
            foreach (KeyValuePair<string, PointD> item in slist1)
            {
                string key = item.Key;
                PointD crossPoint = item.Value;
                // The segment index is read back from the first five characters. sc1 counts the
                // points already inserted in this contour, all at lower or equal positions, so
                // index + sc1 + 1 lands right after the segment's start point and any crossings
                // already placed on that segment. Example: crossings on segment 0 at distances 2
                // and 5, and one on segment 2, go to rows 1, 2 and 5.
                int row = Convert.ToInt32(key.Substring(0, 5)) + sc1 + 1;
                l1.Points.Insert(row, crossPoint);
                sc1++;
            }

            int sc2 = 0;
            foreach (KeyValuePair<string, PointD> item in slist2)
            {
                string key = item.Key;
                PointD crossPoint = item.Value;
                // Same placement rule for the second contour, with its own counter sc2.
                int row = Convert.ToInt32(key.Substring(0, 5)) + sc2 + 1;
                l2.Points.Insert(row, crossPoint);
                sc2++;
            }
        }

        /// <summary>等値線を交点にポイントを追加するのを元に戻します</summary>
        /// <param name="aContourIndex1">等値線1</param>
        /// <param name="aContourIndex2">等値線2</param>
        /// <param name="aContours">等値線アレイ</param>
        public void UndoAddCrossPoints(int aContourIndex1, 
            int aContourIndex2, Contour[] aContours)
        {
            // Puts back whole Contour objects. AddCrossPoints inserted into the existing contours'
            // own point lists, so aContours has to hold copies taken before that call, with the
            // first contour at [0] and the second at [1].
            Contours[aContourIndex1] = aContours[0];
            Contours[aContourIndex2] = aContours[1];

        }

        /// <summary>指定角度の円弧を作成します</summary>
        /// <param name="aGroupNo">等値線グループ番号</param>
        /// <param name="aValue">等値線値</param>
        /// <param name="aPointL">中心点（L P_DL）</param>
        /// <param name="aHeight">Y軸の長さ（Ｐ）</param>
        /// <param name="aWidth">X軸の長さ（Ｐ）</param>
        /// <param name="aStartAngle">開始角（度）</param>
        /// <param name="aEndAngle">終了角（度）</param>
        /// <param name="aDivideNumber">線分数</param>
        public void AddArc(int aGroupNo, double aValue,
         PointD aPointL, double aHeight, double aWidth,
         double aStartAngle, double aEndAngle, int aDivideNumber)
        {
            // An arc made of aDivideNumber segments needs aDivideNumber + 1 points, both ends
            // included. The new contour is appended, which is what UndoAddArc relies on when it
            // removes the last contour.
            int pnum = aDivideNumber + 1;
            Contours.Add(new Contour(pnum));
            Contour currentContour = Contours[Contours.Count - 1];
            currentContour.GroupNo = aGroupNo;
            currentContour.Value = aValue;

            for (int j = 0; j <= aDivideNumber; j++)
            {
                // The angle is interpolated linearly from start to end in degrees, then converted
                // to radians; X uses aWidth and Y uses aHeight. Example: start 0, end 90 and 2
                // segments give 0, 45 and 90 degrees, that is (cx+w, cy), (cx+0.707w, cy+0.707h),
                // (cx, cy+h). aDivideNumber 0 makes 0.0 / 0 NaN and yields one NaN point.
                double angle = (aStartAngle + (double)j / aDivideNumber * (aEndAngle - aStartAngle)) / 180 * Math.PI;
                double x = aPointL.X + aWidth * Math.Cos(angle);
                double y = aPointL.Y + aHeight * Math.Sin(angle);
                currentContour.Points.Add(new PointD(x, y));
            }
        }

        /// <summary>等値線の円弧を作成するのを元に戻します</summary>
        public void UndoAddArc()
        {
            // Removes the last contour, which is the arc only if nothing was appended after
            // AddArc.
            Contours.RemoveAt(Contours.Count - 1);
        }

        /// <summary>新規の等値線を作成する</summary>
        /// <param name="aGroupNo">等値線グループ番号</param>
        /// <param name="aValue">等値線値</param>
        /// <param name="aPointL">座標（L P_DL）</param>
        public void AddContour(int aGroupNo, double aValue, PointD aPointL)
        {
            // Starts a contour that holds just the given point and appends it at the end. AddPoint
            // then extends it, and UndoAddContour drops the last contour.
            Contour l = new Contour(aGroupNo, aValue, 0);
            l.Points.Add(aPointL);
            Contours.Add(l);
        }

        /// <summary>新規の等値線を作成する</summary>
        /// <param name="aContour">新規の等値線</param>
        public void AddContour(Contour aContour)
        {
            Contours.Add(aContour);
        }

        /// <summary>新規の等値線を作成するのを元に戻します</summary>
        public void UndoAddContour()
        {
            Contours.RemoveAt(Contours.Count - 1);
        }

        /// <summary>等値線にポイントを追加する</summary>
        public void AddPoint(int aContourIndex, PointD aPointL)
        {
            // Appends to the end, so UndoAddPoint removes the last point.
            Contours[aContourIndex].Points.Add(aPointL);
        }

        /// <summary>等値線ににポイントを追加するを元に戻す</summary>
        public void UndoAddPoint(int aContourIndex)
        {
            Contours[aContourIndex].Points.RemoveAt(
                Contours[aContourIndex].Points.Count - 1);
        }

        /// <summary>等値線同士をつなげる</summary>
        /// <param name="aContourIndex1">等値線1(つながれる側)</param>
        /// <param name="aContourPointIndexes2">等値線2とポイント(つなぐ側;つなげ始める位置((行、列))の配列)．</param>
        public void ConnectContour(int aContourIndex1, int[] aContourPointIndexes2)
        {
            // aContourPointIndexes2 holds the contour to attach and the picked point on it.
            // Whichever end of l2 is nearer the picked point is joined to l1's last point, and the
            // whole of l2 is appended in that direction. When both ends are equally near, the
            // forward direction is used.
            Contour l1 = Contours[aContourIndex1];
            Contour l2 = Contours[aContourPointIndexes2[0]];
            if (l2.Points.Count > 0)
            {
                PointD pointL = l2.Points[aContourPointIndexes2[1]];
                PointD lp1 = l2.Points[0];
                PointD lp2 = l2.Points[l2.Points.Count - 1];
                // Example: l2 has 4 points and the picked point is index 3. Its last point
                // (distance 0) is nearer than the first, so the points are appended as 3, 2, 1, 0.
                if (lp1.Distance(pointL) <= lp2.Distance(pointL))
                {
                    for (int i = 0; i < l2.Points.Count; i++)
                    {
                        if (i == 0)
                        {
                            if (l1.Points.Count > 0)
                            {
                                // The first appended point is skipped if it lies within 0.01 of
                                // l1's current last point, so the joint is not stored twice. Only
                                // that first point is checked.
                                if (l1.Points[l1.Points.Count - 1].Distance(l2.Points[i]) < 0.01)
                                {
                                    continue;
                                }
                            }
                        }
                        l1.Points.Add(l2.Points[i]);
                    }
                }
                else
                {
                    for (int i = l2.Points.Count - 1; i >= 0; i--)
                    {
                        if (i == l2.Points.Count - 1)
                        {
                            if (l1.Points.Count > 0)
                            {
                                if (l1.Points[l1.Points.Count - 1].Distance(l2.Points[i]) < 0.01)
                                {
                                    continue;
                                }
                            }
                        }
                        l1.Points.Add(l2.Points[i]);
                    }
                }
            }
            // l2 is removed even when it had no points. If l2's index is below aContourIndex1, l1
            // moves down one index after this removal.
            Contours.RemoveAt(aContourPointIndexes2[0]);
        }

        /// <summary>等値線同士のつなげを元に戻す</summary>
        /// <param name="aContourIndex1">等値線1</param>
        /// <param name="aContourPointIndexes2">等値線2とポイント</param>
        /// <param name="aContours">等値線アレイ</param>
        public void UndoConnectContour(int aContourIndex1, 
            int[] aContourPointIndexes2, Contour[] aContours)
        {
            // The insert comes first, which brings indexes back to their state before
            // ConnectContour; aContourIndex1 then addresses l1's old position. ConnectContour
            // appended into l1's own point list, so [0] has to be a copy of l1 from before that
            // call, and [1] is the saved l2.
            Contours.Insert(aContourPointIndexes2[0], aContours[1]);
            Contours[aContourIndex1] = aContours[0];
        }

        /// <summary>等値線を指定する座標を使って回転させる</summary>
        /// <param name="aContourIndexes">等値線の配列</param>
        /// <param name="aCenterPointL">回転中心座標（L P_DL）</param>
        /// <param name="aRotateAngle">回転角度（度）</param>
        public void RotateContours(List<int> aContourIndexes, PointD aCenterPointL, double aRotateAngle)
        {
            for (int i = 0; i < aContourIndexes.Count; i++)
            {
                int contourIndex = aContourIndexes[i];
                Contour l = Contours[contourIndex];
                // Each listed contour's point collection is passed to Tool.RotateAt with the same
                // centre and angle.
                Tool.RotateAt(aRotateAngle, aCenterPointL, l.Points);
            }
        }

        /// <summary>等値線を指定する座標を使って回転するのを元に戻す</summary>
        /// <param name="aContourIndexes">等値線の配列</param>
        /// <param name="aCenterPointL">回転中心座標</param>
        /// <param name="aRotateAngle">回転角度（度）</param>
        public void UndoRotateContours(List<int> aContourIndexes, 
            PointD aCenterPointL, double aRotateAngle)
        {
            // Rotates by the negative angle with the same centre. Floating-point rounding means
            // the points return close to their old coordinates, but not necessarily exactly.
            RotateContours(aContourIndexes, aCenterPointL, -aRotateAngle);
        }

        /// <summary>等値線を指定する座標を使って指定する比率で拡大縮小を行う</summary>
        /// <param name="aContourIndex">等値線</param>
        /// <param name="aCenterPointL">座標（L P_DL）</param>
        /// <param name="aZoom">拡大縮小倍率</param>
        public void ChangeScaleContour(int aContourIndex, PointD aCenterPointL, double aZoom)
        {
            Contour l = Contours[aContourIndex];
            // Hands the contour's point collection to Tool.Zoom with the centre and factor.
            Tool.Zoom(aZoom, aCenterPointL, l.Points);
        }

        /// <summary>等値線を指定する座標を使って指定する比率で拡大縮小を行う</summary>
        /// <param name="aContourIndexes">等値線の配列</param>
        /// <param name="aCenterPointL">座標（L P_DL）</param>
        /// <param name="aZoom">拡大縮小倍率</param>
        public void ChangeScaleContours(List<int> aContourIndexes, PointD aCenterPointL, double aZoom)
        {
            for (int i = 0; i < aContourIndexes.Count; i++)
            {
                // Scales each listed contour about the same centre with the same factor.
                ChangeScaleContour(aContourIndexes[i], aCenterPointL, aZoom);
            }
        }

        /// <summary>等値線の属性を変更する</summary>
        /// <param name="aContourIndex">等値線</param>
        /// <param name="aNewGroupNo">グループ番号</param>
        /// <param name="aNewValue">等値線値</param>
        public void ChangeAttribute(int aContourIndex, int aNewGroupNo, double aNewValue)
        {
            Contour l = Contours[aContourIndex];
            l.GroupNo = aNewGroupNo;
            l.Value = aNewValue;
            // The group number may have changed, so ViewGroups2 is rebuilt from the group numbers
            // now in use.
            MergeViewGroups2();
        }

        /// <summary>等値線の属性を変更するのを元に戻す</summary>
        /// <param name="aContourIndex">等値線</param>
        /// <param name="aNewGroupNo">グループ番号</param>
        /// <param name="aNewValue">等値線値</param>
        /// <param name="aViewGroups">グループ表示フラグ</param>
        /// <param name="aViewGroups2">グループ表示フラグ</param>
        public void UndoChangeAttribute(int aContourIndex, int aNewGroupNo, double aNewValue,
            SortedList<int, bool> aViewGroups, SortedList<int, bool> aViewGroups2)
        {
            // aNewGroupNo and aNewValue are written as they are; to undo, pass the group number
            // and value from before ChangeAttribute.
            Contour l = Contours[aContourIndex];
            l.GroupNo = aNewGroupNo;
            l.Value = aNewValue;

            // The ViewGroups setter only updates the groups listed in aViewGroups, through
            // ChangeGroupNoShowed, and other group attributes stay. ViewGroups2, by contrast, is
            // replaced as a whole by a copy of aViewGroups2.
            ViewGroups = new SortedList<int, bool>(aViewGroups);
            ViewGroups2 = new SortedList<int, bool>(aViewGroups2);
        }

        /// <summary>等値線の属性を変更する</summary>
        /// <param name="aContourIndexes">等値線の配列</param>
        /// <param name="aNewGroupNo">グループ番号</param>
        /// <param name="aNewValue">等値線値</param>
        /// <param name="aChangeGroupNo">グループ番号を新しい物に変えるならtrue</param>
        /// <param name="aChangeValue">等値線値を新しい物に変えるならtrue</param>
        public void ChangeAttribute2(List<int> aContourIndexes, int aNewGroupNo, double aNewValue,
         bool aChangeGroupNo, bool aChangeValue)
        {
            // Each attribute is changed only when its flag is set. ViewGroups2 is rebuilt once
            // after the loop, not once per contour.
            for (int i = 0; i < aContourIndexes.Count; i++)
            {
                Contour l = Contours[aContourIndexes[i]];
                if (aChangeGroupNo)
                {
                    l.GroupNo = aNewGroupNo;
                }
                if (aChangeValue)
                {
                    l.Value = aNewValue;
                }
            }
            MergeViewGroups2();
        }

        /// <summary>等値線の属性を変更するのを元に戻す</summary>
        /// <param name="aIndexAttrList">インデックスと属性値のリスト</param>
        /// <param name="aViewGroups">グループ表示フラグ</param>
        /// <param name="aViewGroups2">グループ表示フラグ</param>
        public void UndoChangeAttribute2(SortedList<int, object[]> aIndexAttrList,
             SortedList<int, bool> aViewGroups, SortedList<int, bool> aViewGroups2)
        {
            foreach (KeyValuePair<int, object[]> item in aIndexAttrList)
            {
                int i = item.Key;
                object[] oldAttr = item.Value;

                Contour l = Contours[i];
                // Each entry's object[] holds the old group number at [0] and the old value at
                // [1]. The casts unbox, so the entries have to be a boxed int and a boxed double;
                // any other boxed type throws InvalidCastException.
                l.GroupNo = (int)oldAttr[0];
                l.Value = (double)oldAttr[1];
            }

            ViewGroups = new SortedList<int, bool>(aViewGroups);
            ViewGroups2 = new SortedList<int, bool>(aViewGroups2);
        }

        /// <summary>等値線のクローンを作成して挿入する</summary>
        /// <param name="aContourIndex">等値線</param>
        public void InsertClonedContour(int aContourIndex)
        {
            // The clone goes right after the original, and every later contour shifts up one
            // index. UndoInsertClonedContour removes index aContourIndex + 1.
            Contours.Insert(aContourIndex + 1, (Contour)Contours[aContourIndex].Clone());
        }

        /// <summary>等値線のクローンを作成して挿入するのを元に戻す</summary>
        /// <param name="aContourIndex">等値線</param>
        public void UndoInsertClonedContour(int aContourIndex)
        {
            Contours.RemoveAt(aContourIndex + 1);
        }

        /// <summary>指定したポイントでスプリットした等値線を挿入する(Shurink)</summary>
        /// <param name="aContourPointIndexes">行(等値線)と列(ポイント)のアレイ 索引</param>
        public void InsertDividedContour1(int[] aContourPointIndexes)
        {
            // Splits contour i1 at point j1. The new contour, inserted right after it, takes
            // points j1 to the end with the same value and group. The original keeps points 0 to
            // j1, so point j1 is in both. Example: 6 points and j1 2 leave 0,1,2 in the original
            // and give 2,3,4,5 to the new contour.
            int i1 = aContourPointIndexes[0];
            int j1 = aContourPointIndexes[1];

            Contour l1 = Contours[i1];
            int count = l1.Points.Count - j1;
            Contours.Insert(i1 + 1, new Contour(count));
            Contour ln = Contours[i1 + 1];
            ln.Value = l1.Value;
            ln.GroupNo = l1.GroupNo;

            for (int j = j1; j < l1.Points.Count; j++)
            {
                ln.Points.Add(l1.Points[j]);
            }

            // Removes from the end backward and stops just above j1, which keeps the shared point
            // in the original.
            for (int j = l1.Points.Count - 1; j > j1; j--)
            {
                l1.Points.RemoveAt(j);
            }

        }
        /// <summary>指定したポイントでスプリットした等値線を挿入するアクションの取消</summary>
        /// <param name="aContourPointIndexes">行(等値線)と列(ポイント)のアレイ 索引</param>
        public void UndoInsertDividedContour1(int[] aContourPointIndexes)
        {
            int i1 = aContourPointIndexes[0];
            int j1 = aContourPointIndexes[1];

            Contour l1 = Contours[i1];
            Contour l2 = Contours[i1 + 1];

            // Starts at 1 because point 0 of the second contour duplicates the original's last
            // point. The remaining points are appended, then the second contour is removed.
            for (int j = 1; j < l2.Points.Count; j++)
            {
                l1.Points.Add(l2.Points[j]);
            }

            Contours.RemoveAt(i1 + 1);
        }

        /// <summary>指定したポイントでスプリットした等値線を挿入する(Copy)</summary>
        /// <param name="aContourPointIndexes">行(等値線)と列(ポイント)のアレイ 索引</param>
        public void InsertDividedContour2(int[] aContourPointIndexes)
        {
            // Same as InsertDividedContour1, except that the original keeps only points 0 to j1 -
            // 1, so no point is shared. Example: 6 points and j1 2 leave 0,1 in the original and
            // give 2 to 5 to the new contour. j1 0 leaves the original empty.
            int i1 = aContourPointIndexes[0];
            int j1 = aContourPointIndexes[1];

            Contour l1 = Contours[i1];
            int count = l1.Points.Count - j1;
            Contours.Insert(i1 + 1, new Contour(count));
            Contour ln = Contours[i1 + 1];
            ln.Value = l1.Value;
            ln.GroupNo = l1.GroupNo;

            for (int j = j1; j < l1.Points.Count; j++)
            {
                ln.Points.Add(l1.Points[j]);
            }

            for (int j = l1.Points.Count - 1; j >= j1; j--)
            {
                l1.Points.RemoveAt(j);
            }
        }

        /// <summary>指定したポイントでスプリットした等値線を挿入するアクションの取消(Copy)</summary>
        /// <param name="aContourPointIndexes">行(等値線)と列(ポイント)のアレイ 索引</param>
        public void UndoInsertDividedContour2(int[] aContourPointIndexes)
        {
            int i1 = aContourPointIndexes[0];
            int j1 = aContourPointIndexes[1];

            Contour l1 = Contours[i1];
            Contour l2 = Contours[i1 + 1];

            // Appends every point of the second contour, since this split shares no point.
            for (int j = 0; j < l2.Points.Count; j++)
            {
                l1.Points.Add(l2.Points[j]);
            }

            Contours.RemoveAt(i1 + 1);
        }

        /// <summary>等高線の始点から末点の位置にポイントを追加する</summary>
        /// <param name="aContourIndex">等値線</param>
        public void AddPointStartToEnd(int aContourIndex)
        {
            // Appends a copy of the first point, closing the contour; the contour needs at least
            // one point.
            Contour l = Contours[aContourIndex];
            PointD pointL = l.Points[0];
            l.Points.Add(pointL);
        }

        /// <summary>等高線の始点から末点の位置にポイントを追加するのを元に戻す</summary>
        /// <param name="aContourIndex">等値線</param>
        public void UndoAddPointStartToEnd(int aContourIndex)
        {
            Contour l = Contours[aContourIndex];
            l.Points.RemoveAt(l.Points.Count - 1);
        }

        /// <summary>等高線の末点の座標を始点と同じ座標にする</summary>
        /// <param name="aContourIndex">等値線</param>
        public void MovePointEndToStart(int aContourIndex)
        {
            // Overwrites the last point instead of appending, so the point count stays the same.
            // UndoMovePointEndToStart needs the last point's coordinate saved beforehand.
            Contour l = Contours[aContourIndex];
            PointD pointL = l.Points[0];
            l.Points[l.Points.Count - 1] = pointL;
        }

        /// <summary>等高線の末点の座標を始点と同じ座標にするのを戻す</summary>
        /// <param name="aContourIndex">等値線</param>
        public void UndoMovePointEndToStart(int aContourIndex, PointD aEndPoint)
        {
            Contour l = Contours[aContourIndex];
            l.Points[l.Points.Count - 1] = aEndPoint;
        }

        /// <summary>
        /// 等高線をコントロールしてそのラインの交差点を配列にして取得します 
        /// </summary>
        /// <param name="aContourIndex">コントロールする等高線の添字</param>
        /// <returns>ポイント</returns>
        public PointDCollection CreateCrossSection(int aContourIndex)
        {
            // Uses the first segment of contour aContourIndex, Points[0] to Points[1], as a
            // section line and collects where other contours cross it. Each crossing becomes a
            // point whose X is the distance from Points[0] and whose Y is the crossing contour's
            // value negated. Keys are those distances, so the result is ascending by distance and
            // only the first crossing found at an exact distance is kept.
            SortedList<double, PointD> slist = new SortedList<double, PointD>();

            Contour l = Contours[aContourIndex];

            for (int i = 0; i < Contours.Count; i++)
            {
                if (i == aContourIndex)
                {
                    continue;
                }

                Contour l2 = Contours[i];
                // Contours whose value is at or below -9000, or at or above 888, are left out of
                // the section.
                if (l2.Value <= -9000 || l2.Value >= 888)
                {
                    continue;
                }

                for (int j = 0; j < l2.Points.Count - 1; j++)
                {
                    // Only the first two points of l are used, so l needs at least two points and
                    // the rest of it has no effect.
                    PointD crossPoint = Tool.CrossPoint(l.Points[0], l.Points[1], l2.Points[j], l2.Points[j + 1]);
                    if (!crossPoint.IsEmpty)
                    {
                        double x = crossPoint.Distance(l.Points[0]);
                        PointD newPoint = new PointD(x, -l2.Value);
                        if (!slist.ContainsKey(x))
                        {
                            slist.Add(x, newPoint);
                        }
                    }
                }
            }

            return new PointDCollection(slist.Values);
        }

        /// <summary>等値線ポイントを逆順にする</summary>
        /// <param name="aContourIndex">等値線</param>
        public void ReversePoints(int aContourIndex)
        {
            // Reversing is its own inverse, so UndoReversePoints calls the same method.
            Contours[aContourIndex].Points.Reverse();
        }

        /// <summary>等値線ポイントを逆順にするのを元に戻す</summary>
        /// <param name="aContourIndex">等値線</param>
        public void UndoReversePoints(int aContourIndex)
        {
            ReversePoints(aContourIndex);
        }

        /// <summary>等値線の始点(始点＝終点とみなす)位置を変更する</summary>
        /// <param name="aContourPointIndexes">等値線とアクティブなポイントを配列で設定してください</param>
        public void MoveStartPoint(int[] aContourPointIndexes)
        {
            // Treats the contour as closed, with its last point repeating the first. It drops that
            // closing point, rotates the remaining n points so pointIndex comes first, then
            // appends the new first point to close the contour again. Example: A,B,C,D,A with
            // pointIndex 2 becomes C,D,A,B,C.
            int contourIndex = aContourPointIndexes[0];
            int pointIndex = aContourPointIndexes[1];

            Contour l = Contours[contourIndex];
            l.Points.RemoveAt(l.Points.Count - 1);
            List<PointD> templist = new List<PointD>(l.Points.Count);
            for (int i = 0; i < l.Points.Count; i++)
            {
                // The index wraps around only once, which covers pointIndex values from 0 to n.
                int j = i + pointIndex;
                if (j >= l.Points.Count)
                {
                    j = j - l.Points.Count;
                }
                templist.Add(l.Points[j]);
            }
            // templist is written over the points from position 0, then its first element is
            // appended as the new closing point.
            l.Points.SetRange(0, templist);
            l.Points.Add(templist[0]);
        }

        /// <summary>等値線の始点(始点＝終点とみなす)位置を変更するアクションを取消</summary>
        /// <param name="aContourPointIndexes">等値線とアクティブなポイントを配列でセットしてください</param>
        public void UndoMoveStartPoint(int[] aContourPointIndexes)
        {
            // Rotates by the same number of positions in the opposite direction; in the example
            // above, C,D,A,B,C returns to A,B,C,D,A. Pass the same indexes as to MoveStartPoint.
            int contourIndex = aContourPointIndexes[0];
            int pointIndex = aContourPointIndexes[1];

            Contour l = Contours[contourIndex];
            l.Points.RemoveAt(l.Points.Count - 1);
            List<PointD> templist = new List<PointD>(l.Points.Count);
            for (int i = 0; i < l.Points.Count; i++)
            {
                // Wraps around once in the negative direction, covering pointIndex from 0 to n.
                int j = i - pointIndex;
                if (j < 0)
                {
                    j = j + l.Points.Count;
                }
                templist.Add(l.Points[j]);
            }
            l.Points.SetRange(0, templist);
            l.Points.Add(templist[0]);
        }

        // これより一般的な関数=========================================
        /// <summary>グループ番号の表示リストに基づいたグループ番号の表示状態リストを確定する</summary>
        public void MergeViewGroups2()
        {
            // vg holds every group number used by a contour, with its attribute-based shown flag.
            // vg2 is a copy of the old ViewGroups2, taken before ViewGroups2 is cleared. Only
            // groups shown by attribute are written back, each with its previous ViewGroups2 flag,
            // or true if it had none. Example: groups 1, 2, 3 in use, 2 hidden, old {1: false, 4:
            // true} gives {1: false, 3: true}.
            SortedList<int, bool> vg = ViewGroups;
            SortedList<int, bool> vg2 = new SortedList<int, bool>(ViewGroups2);
            ViewGroups2.Clear();
            // GroupNoList is rebuilt from the same unchanged contours and has the same keys as vg,
            // so vg always contains x.
            foreach (int x in GroupNoList)
            {
                bool disp = false;
                if (vg.ContainsKey(x))
                {
                    disp = vg[x];
                }
                if (disp)
                {
                    if (vg2.ContainsKey(x))
                    {
                        disp = vg2[x];
                    }
                    ViewGroups2.Add(x, disp);
                }
            }
        }

        /// <summary>現在の表示グループ番号を抽出して表示グループ番号を設定し直します</summary>
        public void ExtractViewGroups2()
        {
            // Works like MergeViewGroups2 but discards the previous ViewGroups2 flags. Every group
            // in use and shown by attribute gets true.
            SortedList<int, bool> vg = ViewGroups;
            ViewGroups2.Clear();
            foreach (int x in GroupNoList)
            {
                bool disp = false;
                if (vg.ContainsKey(x))
                {
                    disp = vg[x];
                }
                if (disp)
                {
                    ViewGroups2.Add(x, disp);
                }
            }
        }
        /// <summary>グループ番号の変更(oldNoに-1を設定すると全てのグループ番号が変更される)</summary>
        /// <param name="oldNo">グループ番号</param>
        /// <param name="newNo">グループ番号</param>
        public void ChangeGroupNo(int oldNo, int newNo)
        {
            for (int i = 0; i < Contours.Count; i++)
            {
                Contour l = Contours[i];
                // -1 acts as a wildcard that gives every contour newNo, so a group actually
                // numbered -1 cannot be renamed on its own. Afterwards ViewGroups2 is rebuilt for
                // the group numbers now in use.
                if ((oldNo == -1) || (l.GroupNo == oldNo))
                {
                    l.GroupNo = newNo;
                }
            }
            MergeViewGroups2();
        }

        /// <summary>グループ番号の変更を元に戻す</summary>
        /// <param name="oldNo">グループ番号</param>
        /// <param name="newNo">グループ番号</param>
        /// <param name="aIndexGroupNoList">インデックスに基づいたグループ番号リスト</param>
        /// <param name="aViewGroups">グループ表示フラグ</param>
        /// <param name="aViewGroups2">グループ表示フラグ</param>
        public void UndoChangeGroupNo(int oldNo, int newNo,
            SortedList<int, int> aIndexGroupNoList, SortedList<int, bool> aViewGroups,
            SortedList<int, bool> aViewGroups2)
        {
            foreach (KeyValuePair<int, int> item in aIndexGroupNoList)
            {
                int contourIndex = item.Key;
                int groupno = item.Value;

                // Only the indexes listed in aIndexGroupNoList are reset, each to its saved group
                // number. The display lists are then restored from the saved copies.
                Contours[contourIndex].GroupNo = groupno;
            }
            ViewGroups = new SortedList<int, bool>(aViewGroups);
            ViewGroups2 = new SortedList<int, bool>(aViewGroups2);
        }

        /// <summary><para>ポイントを移動する</para></summary>
        /// <param name="aContourPointIndexes">等値線とポイントの配列</param>
        /// <param name="aOffset">移動先までの距離(生座標系)</param>
        public void MovePoints(List<int[]> aContourPointIndexes, PointD aOffset)
        {
            for (int i = 0; i < aContourPointIndexes.Count; i++)
            {
                int[] contourPoint = aContourPointIndexes[i];
                // Adds aOffset to each addressed point in place; a pair listed twice moves that
                // point twice.
                Contours[contourPoint[0]].Points[contourPoint[1]] += aOffset;
            }
        }

        // undoと言ってもaOffsetをネガティブにして作業するだけだから内容は同じ。
        //（移動するのと戻すのは同じだから・・^o^）

        /// <summary>ポイントを移動するのを元に戻します</summary>
        /// <param name="aContourPointIndexes">等値線とポイントの配列</param>
        /// <param name="aOffset">移動量(生座標系)</param>
        public void UndoMovePoints(List<int[]> aContourPointIndexes, PointD aOffset)
        {
            // Moves by the negated offset; pass the same index list as the forward call.
            MovePoints(aContourPointIndexes, -aOffset);
        }

        /// <summary>等値線とポイントの配列を等値線、ポイントの順に比較する</summary>
        public static readonly IComparer<int[]> ContourPointComparer = Comparer<int[]>.Create((a, b) => a[0] != b[0] ? a[0].CompareTo(b[0]) : a[1].CompareTo(b[1]));

        /// <summary>ポイントを削除する</summary>
        /// <param name="aContourPointIndexes">等値線とポイントの配列</param>
        public void DeletePoints(List<int[]> aContourPointIndexes)
        {
            // Sorts the caller's list in place by contour, then by point index. Deleting from the
            // back then never shifts a point that is still waiting to be deleted. Example: for
            // (0,2) and (0,5), removing point 5 first keeps index 2 valid. A pair listed twice
            // removes two different points.
            aContourPointIndexes.Sort(ContourPointComparer);

            // 後ろから削除する。
            for (int i = (aContourPointIndexes.Count - 1); i >= 0; i--)
            {
                int[] contourPoint = aContourPointIndexes[i];
                Contours[contourPoint[0]].Points.RemoveAt(contourPoint[1]);
            }
        }

        /// <summary>ポイントを削除するのを元に戻す</summary>
        /// <param name="aIndexPointList">インデックスと座標の配列</param>
        public void UndoDeletePoints(SortedList<int[], PointD> aIndexPointList)
        {
            // Iterates in key order, which depends on the comparer the SortedList was built with;
            // Comparer<int[]>.Default cannot compare arrays, so a comparer such as
            // ContourPointComparer is needed. Ascending insertion restores the old positions. For
            // (0,2) and (0,5), point 2 goes back first, so index 5 again refers to its old place.
            foreach (KeyValuePair<int[], PointD> item in aIndexPointList)
            {
                int[] contourPoint = item.Key;
                PointD pointL = item.Value;
                Contours[contourPoint[0]].Points.Insert(contourPoint[1], pointL);
            }
        }

        /// <summary>等値線をクリップして削除する</summary>
        /// <param name="aRect">クリップ範囲</param>
        /// <param name="inside">inside：クリップで削除される等値線はクリップ範囲内，
        /// outside：クリップで削除される等値線はクリップ範囲外</param>
        /// <returns>インデックスと等値線の辞書</returns>
        public SortedList<int, Contour> DeleteClipContours(RectangleD aRect, bool inside)
        {
            // Walks the contours from the back and considers only displayed ones. Tool.Clip
            // returns the pieces that remain. A single piece with the original's point count and
            // both end points means nothing was cut, and the contour stays. Otherwise each piece
            // is appended as a new contour with the same group and value, and the original is
            // saved and removed. An empty clip result removes the contour with no replacement.
            SortedList<int, Contour> slist = new SortedList<int, Contour>();

            // 後ろから削除する。
            // 表示中(表示等値線値及び表示等値線グループ番号)
            for (int i = (Contours.Count - 1); i >= 0; i--)
            {
                Contour l = Contours[i];
                bool disp = IsValueShowed(l.Value) && IsGroupShowed(l.GroupNo) && IsViewGroup(l.GroupNo);
                if (disp)
                {
                    PointDCollection pdata = l.Points;
                    List<List<PointD>> clipResult = Tool.Clip(inside, aRect, pdata);
                    if (clipResult.Count > 0)
                    {
                        List<PointD> points0 = clipResult[0];

                        // 元の等高線と同じやつはとっとく
                        if (clipResult.Count == 1 && l.Points.Count == points0.Count && points0[0] == pdata[0]
                            && points0[points0.Count - 1] == pdata[l.Points.Count - 1])
                        {
                            continue;
                        }

                        for (int ri = 0; ri < clipResult.Count; ri++)
                        {
                            // Pieces go to the end, beyond every index the loop has still to
                            // visit, so they are not clipped again in this call.
                            int nci = Contours.Count;
                            Contours.Add(new Contour(l.GroupNo, l.Value, 0));
                            points0 = clipResult[ri];
                            for (int pi = 0; pi < points0.Count; pi++)
                            {
                                Contours[nci].Points.Add(points0[pi]);
                            }
                        }
                    }

                    // Removal runs from the back and pieces sit at the end, so index i here is
                    // still the contour's index in the collection as it was before the call.
                    slist.Add(i, (Contour)Contours[i].Clone());

                    Contours.RemoveAt(i);
                }
            }

            return slist;
        }

        /// <summary>等値線をクリップして削除するアクションを取消し</summary>
        /// <param name="aContoursCount">データブロック中の等値線数</param>
        /// <param name="aIndexContourList">インデックスと等高線の辞書</param>
        public void UndoDeleteInsideContours(int aContoursCount, SortedList<int, Contour> aIndexContourList)
        {
            // Reinserts the saved originals in ascending index order, which puts each back at its
            // old position. The clipped pieces then all sit at the end and are removed down to
            // aContoursCount, the count before the delete. Example: A,B,C,D,E with B and D clipped
            // leaves A,C,E,D',B'. Reinsertion gives A,B,C,D,E,D',B', and trimming to 5 gives
            // A,B,C,D,E.
            foreach (KeyValuePair<int, Contour> item in aIndexContourList)
            {
                int index = item.Key;
                Contour l1 = item.Value;
                Contours.Insert(index, l1);
            }

            for (int i = Contours.Count - 1; i >= aContoursCount; i--)
            {
                Contours.RemoveAt(i);
            }
        }

        /// <summary>等値線をクリップして削除する</summary>
        /// <param name="aRect">クリップ範囲</param>
        /// <returns>インデックスと等値線の辞書</returns>
        public SortedList<int, Contour> DeleteOutsideContours(RectangleD aRect)
        {
            // Passes inside = false, so, per the parameter description, the contours outside aRect
            // are the ones cut.
            return DeleteClipContours(aRect, false);
        }

        /// <summary>等値線をクリップして削除するアクションを取消し</summary>
        /// <param name="aContoursCount">データブロック中の等値線数</param>
        /// <param name="aIndexContourList">インデックスと等高線の辞書</param>
        public void UndoDeleteOutsideContours(int aContoursCount, SortedList<int, Contour> aIndexContourList)
        {
            // Uses the same undo, because both deletions record originals and append pieces in the
            // same way.
            UndoDeleteInsideContours(aContoursCount, aIndexContourList);
        }

        #region Contour Delete

        /// <summary>等値線を削除する</summary>
        /// <param name="aContourIndex">等値線</param>
        public void DeleteContour(int aContourIndex)
        {
            // Every later contour shifts down one index.
            Contours.RemoveAt(aContourIndex);
        }

        /// <summary>等値線を削除する</summary>
        /// <param name="aContourIndexes">等値線のアレイ</param>
        public void DeleteContours(List<int> aContourIndexes)
        {
            // Sorts the caller's list in place and deletes from the highest index down, so indexes
            // still waiting stay valid. A duplicate index deletes two different contours.
            aContourIndexes.Sort();

            // 後ろから削除する。
            for (int i = (aContourIndexes.Count - 1); i >= 0; i--)
            {
                int contourIndex = aContourIndexes[i];
                Contours.RemoveAt(contourIndex);
            }
        }

        /// <summary>等値線を削除するアクションを元に戻す</summary>
        /// <param name="aIndexContourList">インデックスと等高線の辞書</param>
        public void UndoDeleteContours(SortedList<int, Contour> aIndexContourList)
        {
            // Ascending insertion puts each saved contour back at its old index, provided the keys
            // are the indexes from before deletion.
            foreach (KeyValuePair<int, Contour> item in aIndexContourList)
            {
                int index = item.Key;
                Contour l1 = item.Value;
                Contours.Insert(index, l1);
            }
        }

        #endregion

        /// <summary>等値線値を一次式変換する</summary>
        /// <param name="aConversionFactorA">変換式の係数</param>
        /// <param name="aConversionFactorB">変換式の係数</param>
        /// <param name="aContourIndexes">等値線のアレイ</param>
        public void ConvertContourValues(double aConversionFactorA, double aConversionFactorB, List<int> aContourIndexes)
        {
            // Each listed contour's value becomes A × value + B; for example, A 0.01 and B 0 turn
            // 1500 into 15. The in-place sort does not change the result but reorders the caller's
            // list. A duplicate index converts that contour twice.
            aContourIndexes.Sort();

            for (int i = 0; i < aContourIndexes.Count; i++)
            {
                int contourIndex = aContourIndexes[i];
                Contours[contourIndex].Value =
                    aConversionFactorA * Contours[contourIndex].Value
                    + aConversionFactorB;
            }
        }

        /// <summary>等値線値を一次式変換を元に戻す</summary>
        /// <param name="aIndexValueList">インデックスと等値線値の辞書</param>
        public void UndoConvertContourValues(SortedList<int, double> aIndexValueList)
        {
            foreach (KeyValuePair<int, double> item in aIndexValueList)
            {
                int contourIndex = item.Key;
                // Writes back the saved values instead of inverting the formula, so a conversion
                // with factor A of 0 can still be undone.
                Contours[contourIndex].Value = item.Value;
            }
        }

        /// <summary>ポイントを間引く</summary>
        /// <param name="aDecimateAngle">角度</param>
        /// <param name="aDecimateLength">距離</param>
        /// <param name="aContourIndexes">等値線配列</param>
        public void DecimatePointsOnLines(
            double aDecimateAngle, double aDecimateLength, List<int> aContourIndexes)
        {
            aContourIndexes.Sort();

            for (int i = 0; i < aContourIndexes.Count; i++)
            {
                int contourIndex = aContourIndexes[i];
                // Which points are removed is decided in Contour.Decimate; this method only
                // applies it to each listed contour.
                Contours[contourIndex].Decimate(aDecimateAngle, aDecimateLength);
            }
        }

        /// <summary>ポイントを間引くアクションの取消</summary>
        /// <param name="aIndexPointsList">インデックスと等値線の辞書</param>
        public void UndoDecimatePointsOnLines(SortedList<int, PointDCollection> aIndexPointsList)
        {
            foreach (KeyValuePair<int, PointDCollection> item in aIndexPointsList)
            {
                int contourIndex = item.Key;
                // Replaces each contour's whole point collection with a new collection built from
                // the saved one.
                Contours[contourIndex].Points = new PointDCollection(item.Value);
            }
        }

        /// <summary>等値線の拡大縮小を行う</summary>
        /// <param name="aContourIndexes">等値線</param>
        /// <param name="aXFactor">X 倍率</param>
        /// <param name="aYFactor">Y 倍率</param>
        public void ZoomContours(List<int> aContourIndexes, double aXFactor, double aYFactor)
        {
            for (int i = 0; i < aContourIndexes.Count; i++)
            {
                int contourIndex = aContourIndexes[i];
                // Scales X and Y separately through the point collection's Zoom method.
                Contours[contourIndex].Points.Zoom(aXFactor, aYFactor);
            }
        }

        /// <summary>等値線の拡大縮小を行うのを元に戻す</summary>
        /// <param name="aContourIndexes">等値線のインデックス配列</param>
        /// <param name="aXFactor">X倍率</param>
        /// <param name="aYFactor">Y倍率</param>
        public void UndoZoomContours(List<int> aContourIndexes, 
            double aXFactor, double aYFactor)
        {
            // Undoes by applying the reciprocal factors; a factor of 0 cannot be undone this way,
            // because 1 / 0 is infinite.
            ZoomContours(aContourIndexes, 1 / aXFactor, 1 / aYFactor);
        }

        /// <summary>等値線の移動</summary>
        /// <param name="aContourIndexes">等値線</param>
        /// <param name="aOffset">移動量</param>
        public void MoveContours(List<int> aContourIndexes, PointD aOffset)
        {
            for (int i = 0; i < aContourIndexes.Count; i++)
            {
                int contourIndex = aContourIndexes[i];
                // Shifts every point of each listed contour by aOffset through the collection's
                // Move method.
                Contours[contourIndex].Points.Move(aOffset);
            }
        }

        /// <summary>等値線の移動を元に戻す</summary>
        /// <param name="aContourIndexes">等値線</param>
        /// <param name="aOffset">移動量</param>
        public void UndoMoveContours(List<int> aContourIndexes, PointD aOffset)
        {
            // Moves back by the negated offset, using the same index list.
            MoveContours(aContourIndexes, -aOffset);
        }

        /// <summary>等値線の調整</summary>
        /// <param name="aContourIndexes">等値線</param>
        /// <param name="aCenterPointL">座標</param>
        /// <param name="aOffset">オフセット</param>
        /// <param name="aRotateAngle">回転角度</param>
        /// <param name="aZoom">倍率</param>
        public void AdjustContours(List<int> aContourIndexes,
            PointD aCenterPointL, PointD aOffset, double aRotateAngle, double aZoom)
        {
            // The order is move, then rotate, then scale, with rotation and scaling both about
            // aCenterPointL, which aOffset does not shift. UndoAdjustContours does not invert
            // these steps; it puts back contours saved before the call.
            MoveContours(aContourIndexes, aOffset);
            RotateContours(aContourIndexes, aCenterPointL, aRotateAngle);
            ChangeScaleContours(aContourIndexes, aCenterPointL, aZoom);
        }

        /// <summary>等値線の調整を元に戻す</summary>
        /// <param name="aIndexContourList">インデックスと等値線の辞書</param>
        public void UndoAdjustContours(SortedList<int, Contour> aIndexContourList)
        {
            foreach (KeyValuePair<int, Contour> item in aIndexContourList)
            {
                int contourIndex = item.Key;
                Contour l = item.Value;
                // Replaces contours by index with the saved Contour objects, so those copies have
                // to be taken before AdjustContours changes the points.
                Contours[contourIndex] = l;
            }
        }

        /// <summary>すべての等値線の位置を調整する</summary>
        /// <param name="aCenterPointL">座標</param>
        /// <param name="aOffset">オフセット</param>
        /// <param name="aRotateAngle">回転角度</param>
        /// <param name="aZoom">倍率</param>
        public void AdjustAllContours(PointD aCenterPointL, 
            PointD aOffset, double aRotateAngle, double aZoom)
        {
            // すべての等値線にすればいい

            List<int> contourIndexes = new List<int>(Contours.Count);
            // Applies to every contour, in the order move, scale, rotate; this differs from the
            // order used by AdjustContours.
            for (int i = 0; i < Contours.Count; i++)
            {
                contourIndexes.Add(i);
            }

            MoveContours(contourIndexes, aOffset);
            ChangeScaleContours(contourIndexes, aCenterPointL, aZoom);
            RotateContours(contourIndexes, aCenterPointL, aRotateAngle);
        }

        /// <summary>すべての等値線の位置を調整を元に戻す</summary>
        /// <param name="aCenterPointL">座標</param>
        /// <param name="aOffset">オフセット</param>
        /// <param name="aRotateAngle">回転角度</param>
        /// <param name="aZoom">倍率</param>
        public void UndoAdjustAllContours(PointD aCenterPointL, 
            PointD aOffset, double aRotateAngle, double aZoom)
        {
            // すべての等値線にすればいい

            List<int> contourIndexes = new List<int>(Contours.Count);
            for (int i = 0; i < Contours.Count; i++)
            {
                contourIndexes.Add(i);
            }

            // Applies the inverse steps in reverse order: rotate back, scale by the reciprocal,
            // then move back. A zoom of 0 makes 1 / aZoom infinite.
            RotateContours(contourIndexes, aCenterPointL, -aRotateAngle);
            ChangeScaleContours(contourIndexes, aCenterPointL, 1 / aZoom);
            MoveContours(contourIndexes, -aOffset);
        }

        /// <summary>等値線コレクション</summary>
        public ContourCollection Contours { get; private set; }

        /// <summary>グループフラグ</summary>
        public bool Grouped
        {
            // Copied by the copy constructor and ShallowCopy and reset to false by Clear; no other
            // method here reads it.
            get;
            set;
        }

        /// <summary>偏差補正前の原点データ座標</summary>
        public PointD Origin
        {
            // Clear sets this to PointD.Empty and SetOrigin to false; neither is used by the
            // geometry methods here.
            get;
            set;
        }

        /// <summary>原点の有り／無し</summary>
        public bool SetOrigin
        {
            get;
            set;
        }

        /// <summary>偏差補正北角</summary>
        public double NorthAngle
        {
            // Clear resets this to 0.0 and SetNorthAngle to false.
            get;
            set;
        }

        /// <summary>偏角補正の有り／無し</summary>
        public bool SetNorthAngle
        {
            get;
            set;
        }

        /// <summary>歪み補正係数</summary>
        public int Kei
        {
            // An int coefficient, reset to 0 by Clear together with SetKei.
            get;
            set;
        }

        /// <summary>歪み補正の有り／無し</summary>
        public bool SetKei
        {
            get;
            set;
        }

        /// <summary>グループの表示状態を判定するデリゲート</summary>
        public delegate bool IsViewGroupDelegate(int groupNo);

        /// <summary>
        /// 等値線のグループが表示状態かどうかを返す
        /// </summary>
        public IsViewGroupDelegate IsViewGroupMethod { get; set; }

        /// <summary>データの単位</summary>
        public DataUnitEnum DataUnit
        {
            // Clear sets cm, whereas a newly constructed block keeps the enum's default value.
            get;
            set;
        }
    }
}
