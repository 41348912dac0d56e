using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Dorvolor.DataTypes.Workflows
{
    #region Enum PromptEventReturnEnum
    /// <summary>
    /// Enum PromptEventReturnEnum
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public enum PromptEventReturnEnum
    {
        /// <summary>
        /// Ok'ed
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Oked,

        /// <summary>
        /// Cancelled
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Cancelled
    } 
    #endregion

    /// <summary>
    /// A named workflow variable. When Literal is false its Value may need a prompt set up against
    /// the other variables; PromptReturn reports whether that prompt was Oked or Cancelled.
    /// </summary>
    public interface IVariable : IComparable, INotifyPropertyChanged, IComparable<object>, IEquatable<object>
    {
        #region event PromptReturn
        /// <summary>
        /// Event PromptReturn
        /// </summary>
        event EventHandler<PromptEventArgs> PromptReturn;
        #endregion

        #region property Literal
        /// <summary>
        /// Property Literal
        /// </summary>
        bool Literal { get; set; }
        #endregion

        #region property PromptAlways
        /// <summary>
        /// Property PromptAlways
        /// </summary>
        bool PromptAlways { get; set; }
        #endregion

        #region property Name
        /// <summary>
        /// Property Name
        /// </summary>
        string Name { get; set; }
        #endregion

        #region property Value
        /// <summary>
        /// Property Value
        /// </summary>
        object Value { get; set; }
        #endregion

        #region method SetupPrompt
        /// <summary>
        /// Method SetupPrompt
        /// </summary>
        PromptBase SetupPrompt(Dictionary<string, IVariable> variables);
        #endregion

        #region method SetVariables
        /// <summary>
        /// Method SetVariables
        /// </summary>
        void SetVariables(Dictionary<string, IVariable> variables); 
        #endregion

        #region method ClearPropertyChangedHandler
        /// <summary>
        /// Method ClearPropertyChangedHandler
        /// </summary>
        void ClearPropertyChangedHandler(); 
        #endregion

        #region method CheckEquals
        /// <summary>
        /// Method CheckEquals
        /// </summary>
        bool CheckEquals(object other); 
        #endregion
    }
}
