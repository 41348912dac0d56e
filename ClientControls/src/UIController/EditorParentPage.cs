using System;
using System.Collections.Generic;
using Dorvolor.Client.Controls.ClientControls;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.Client.UIController
{
    /// <summary>
    /// The page that hosts editor pages (OurBaseEditorPage.ParentPage). It keeps the rights each
    /// editor page was granted and the rights the editors currently run under. When a page needs
    /// rights the signed-in operator lacks and none are set, the host answers AuthenticationRequested
    /// (another operator signs in); with no answer the editors get an empty model.
    /// </summary>
    public class EditorParentPage : OurBasePage
    {
        private EdgeSecurityModel _editorSecurityModel;

        public EditorParentPage()
        {
            AuthenticatedPages = new Dictionary<OurBaseEditorPage, EdgeSecurityModel>();
        }

        public Dictionary<OurBaseEditorPage, EdgeSecurityModel> AuthenticatedPages { get; private set; }

        public Func<EdgeSecurityModel> AuthenticationRequested { get; set; }

        public void SetAuthenticationForEditors(EdgeSecurityModel securityModel)
        {
            _editorSecurityModel = securityModel;
        }

        public EdgeSecurityModel GetAuthenticationForEditors()
        {
            if (_editorSecurityModel == null)
                _editorSecurityModel = AuthenticationRequested != null ? AuthenticationRequested() : new EdgeSecurityModel();

            return _editorSecurityModel;
        }
    }
}
