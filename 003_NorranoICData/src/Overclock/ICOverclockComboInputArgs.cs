/*
 * Bundles the selected overclock function with its two argument sets, so they can be copied and
 * compared together.
 */
using System;

namespace Norrano.IC.Data.Overclock
{
    [Serializable()]
    public class ICOverclockComboInputArgs : IEquatable<ICOverclockComboInputArgs>
    {
        #region Constructor & Destructor
        public ICOverclockComboInputArgs()
        {
            // Both argument objects are created here, so a default instance can be cloned or
            // compared without null checks.
            FunctionSelection       = ICOverclockTargetTypes.Unknown;
            OverclockArgs           = new ICOverclockInputArgs();
            OverclockLevelArgs      = new ICOverclockLevelInputArgs();
        }
        #endregion
        #region Public Properties
        public ICOverclockTargetTypes FunctionSelection    {get; set;}    
        public ICOverclockInputArgs OverclockArgs          {get; set;}
        public ICOverclockLevelInputArgs OverclockLevelArgs{ get; set; }
        #endregion
        /// <summary>
        /// Clone calls each argument object's own Clone, so the copy holds separate argument
        /// instances instead of shared ones.
        /// </summary>
        public virtual object Clone()
        {
            ICOverclockComboInputArgs newComboArgs = new ICOverclockComboInputArgs()
            {
                FunctionSelection   = this.FunctionSelection,
                OverclockArgs       = (ICOverclockInputArgs)(this.OverclockArgs.Clone()),
                OverclockLevelArgs  = (ICOverclockLevelInputArgs)(this.OverclockLevelArgs.Clone())
            };
            return newComboArgs;
        }
        #region public Boolean Equals(ICOverclockComboInputArgs other)
        /// <summary>
        /// Compares the selection first, then delegates to each argument type's Equals. The method
        /// dereferences other and both of this object's argument properties, so none of them may be
        /// null.
        /// </summary>
        public Boolean Equals(ICOverclockComboInputArgs other)
        {
            Boolean lReturn = false;
            if (   (FunctionSelection != other.FunctionSelection)
                )
            {
                return lReturn;
            }
            if (!OverclockArgs.Equals(other.OverclockArgs))
            {
                return lReturn;
            }
            if (!OverclockLevelArgs.Equals(other.OverclockLevelArgs))
            {
                return lReturn;
            }
            lReturn = true;
            return lReturn;
        }
        #endregion
    }
}
