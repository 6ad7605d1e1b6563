/*
 * Keeps one process-wide table of open FusionRegion objects, each mapped to its inspector object,
 * so that several mail windows can be tracked at the same time. All access goes through the single
 * static Instance, and every method locks the same private object, so adds, removals and snapshots
 * never run interleaved. Add and the region overload of remove match entries by GUID, while the
 * object overload of remove matches them by inspector reference.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Regions
{
    /// <summary>
    ///     同时打开多个邮件窗口时管理区域
    /// </summary>
    internal class FusionRegionManager
    {
        /// <summary>
        /// Private, so Instance, which the static field initializer creates once, is the only
        /// object of this class.
        /// </summary>
        private FusionRegionManager()
        {
        }

        public static FusionRegionManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        ///     添加区域
        /// </summary>
        public void add(FusionRegion region)
        {
            lock (this.locker)
            {
                // A region whose GUID is already stored is ignored, so adding the same window
                // twice keeps the first entry and its inspector.
                if (
                    this.list.Where(item => region.GUID == item.Key.GUID)
                        .Count() > 0)
                {
                    return;
                }
                // The region is the key, and the value is its InspectorObj as read at the moment
                // it is added.
                this.list.Add(region, region.InspectorObj);
            }
        }

        /// <summary>
        ///     移除与处理对象匹配的区域
        /// </summary>
        public void remove(Object inspector)
        {
            lock (this.locker)
            {
                FusionRegion removedRegion = null;
                // The == between object-typed values compares references, so only the exact
                // inspector object stored by add finds its region; if several regions match, only
                // the first is removed.
                IEnumerable<FusionRegion> regionList =
                    this.list.Where(pair => inspector == pair.Value)
                        .Select(
                            pair => pair.Key);
                if (regionList.Count() > 0)
                {
                    removedRegion = regionList.First();
                }
                

                if (removedRegion == null)
                {
                    return;
                }
                this.list.Remove(removedRegion);
            }
        }

        /// <summary>
        ///     移除制定区域
        /// </summary>
        public void remove(FusionRegion region)
        {
            lock (this.locker)
            {
                FusionRegion removedRegion = null;
                // A different region object with the same GUID still removes the stored entry,
                // because the stored key, not the argument, is passed to Remove.
                IEnumerable<FusionRegion> regionList =
                    this.list.Where(pair => region.GUID == pair.Key.GUID)
                        .Select(
                            pair => pair.Key);
                if (regionList.Count() > 0)
                {
                    removedRegion = regionList.First();
                }

                if (removedRegion == null)
                {
                    return;
                }
                this.list.Remove(removedRegion);
            }
        }

        /// <summary>
        ///     获取区域列表数组
        /// </summary>
        public FusionRegion[] ToArray()
        {
            lock (this.locker)
            {
                // Returns a new array copied under the lock, so callers can iterate it while other
                // threads add or remove regions.
                return this.list.Keys.ToArray();
            }
        }

        private object locker = new object();
        private Dictionary<FusionRegion, Object> list = new Dictionary<FusionRegion, Object>();

        private static FusionRegionManager instance = new FusionRegionManager();
    }
}
