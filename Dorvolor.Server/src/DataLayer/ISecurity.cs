/*
 * Declares a WCF service contract for editing security models, all passed as EditorSecurity, with
 * two list reads, create, update and delete.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Security.Cryptography;


using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Validation;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Entities;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Server.DataLayer
{
    [ServiceContract]
    public interface ISecurity : IBaseDataLayerContract
    {
        [OperationContract]
        List<EditorSecurity> GetSecurityModelsForEditor();

        /// <summary>
        /// Has the same signature as GetSecurityModelsForEditor, so callers choose between the two
        /// by name alone.
        /// </summary>
        [OperationContract]
        List<EditorSecurity> GetSecurityModelsForEditor_Ex();

        /// <summary>
        /// Only create returns a value, an int, while delete and update take the whole model and
        /// return nothing.
        /// </summary>
        [OperationContract]
        int CreateNewSecurityModel(EditorSecurity model);

        [OperationContract]
        void DeleteSecurityModel(EditorSecurity model);

        [OperationContract]
        void UpdateSecurityModel(EditorSecurity model);
    }
}
