/*
 * Compares two extension entries by their full visible state rather than by identity: status
 * flags, url, display name, tag, signature status, check result, dependency set, file-system path
 * and author. Equals returns false whenever either FileSystemObject is null, so entries without
 * one match only when they are the same reference. GetHashCode XORs per-field hashes through a
 * null-tolerant helper and represents the dependencies only by their count.
 */
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace Launcher.Extensions.Models
{
    public class ExtensionDataEqualityComparer : IEqualityComparer<ExtensionInfo>
    {

        public bool Equals(ExtensionInfo x, ExtensionInfo y)
        {
            // The same reference, including both being null, counts as equal before any field is
            // read.
            if (ReferenceEquals(x, y))
            {
                return true;
            }
            if (x==null || y==null)
            {
                return false;
            }
           // The && chain stops at the first mismatch, so the cheap flag checks run before the
           // dependency sets are built. FullName is only read after both file-system objects are
           // known to be non-null.
           return x.IsAutomaticUpdateEnabled == y.IsAutomaticUpdateEnabled
                  && x.IsBusy == y.IsBusy
                  && x.Url == y.Url
                  && x.IsFileSystemObjectRequired == y.IsFileSystemObjectRequired
                  && x.DisplayName == y.DisplayName
                  && x.CanBeAutoupdated == y.CanBeAutoupdated
                  && x.CanBeRemoved == y.CanBeRemoved
                  && x.CanBeRepaired == y.CanBeRepaired
                  && x.IsFresh == y.IsFresh
                  && x.IsUpdateAvailable == y.IsUpdateAvailable
                  && x.Tag == y.Tag
                  && x.IsInstalled == y.IsInstalled
                  && x.IsQueuedForProcessing == y.IsQueuedForProcessing
                  && x.ExtensionSignatureStatus == y.ExtensionSignatureStatus
                  && Equals(x.ModCheckResult, y.ModCheckResult)
                  && ComparerDependencyDefinitions(x.DependencyDefinitions, y.DependencyDefinitions)
                  && x.FileSystemObject != null && y.FileSystemObject != null
                  && x.FileSystemObject.FullName == y.FileSystemObject.FullName
                  && x.IsReady == y.IsReady
                  && x.IsFresh == y.IsFresh
                  && x.Author == y.Author
                  && x.ContainsExtensions32 == y.ContainsExtensions32
                  && x.ContainsExtensions64 == y.ContainsExtensions64
                ;
        }

        /// <summary>
        /// Loads both sequences into hash sets, so order and repeats are ignored. For example, [a,
        /// b, a] matches [b, a]. Matching relies on DependecyInfo's own equality and hashing.
        /// </summary>
        private bool ComparerDependencyDefinitions(IEnumerable<DependecyInfo> dependencyDefinitions, IEnumerable<DependecyInfo> dependecyInfos)
        {
            var xDefinitions = dependencyDefinitions.ToHashSet();
            var yDefinitions = dependecyInfos.ToHashSet();
            return xDefinitions.Count ==yDefinitions.Count && xDefinitions.SetEquals(yDefinitions);
        }

        /// <summary>
        /// A null entry hashes to 0. XOR makes the result independent of the order in which fields
        /// are mixed in.
        /// </summary>
        public int GetHashCode(ExtensionInfo obj)
        {
            if (obj==null)
            {
                return 0;
            }
            int result=GetHashCode(obj.IsAutomaticUpdateEnabled);
            result = result ^ GetHashCode(obj.IsBusy);
            result = result ^ GetHashCode(obj.Url); 
            result = result ^  GetHashCode(obj.IsFileSystemObjectRequired);
            result = result ^ GetHashCode(obj.DisplayName);
            result = result ^ GetHashCode(obj.CanBeAutoupdated);
            result = result ^ GetHashCode(obj.CanBeRemoved);
            result = result ^ GetHashCode(obj.CanBeRepaired);
            result = result ^ GetHashCode(obj.IsFresh);
            result = result ^ GetHashCode(obj.IsUpdateAvailable);
            result = result ^ GetHashCode(obj.Tag);
            result = result ^ GetHashCode(obj.IsInstalled);
            result = result ^ GetHashCode(obj.IsQueuedForProcessing);
            result = result ^  GetHashCode(obj.ExtensionSignatureStatus);
            result = result ^  GetHashCode(obj.ModCheckResult);
            result = result ^  GetHashCode(obj.DependencyDefinitions.Count());
            result = result ^ GetHashCode(obj.FileSystemObject?.FullName);
            result = result ^ GetHashCode(obj.IsReady);
            result = result ^ GetHashCode(obj.IsFresh);
            result = result ^ GetHashCode(obj.Author);
            return result ;
        }

        /// <summary>
        /// Null yields 0. Value-type arguments such as bools and enums are boxed and hash with
        /// their own GetHashCode.
        /// </summary>
        private int GetHashCode(object t)
        {
            return t?.GetHashCode() ?? 0;
        }
    }
}
