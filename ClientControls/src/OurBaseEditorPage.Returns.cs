using System.Collections.Generic;
using System.Windows;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.DataModel;
using Class = Dorvolor.DataTypes.Entities.Class;
using GridTemplate = Dorvolor.DataTypes.Entities.GridTemplate;
using Status = Dorvolor.DataTypes.Entities.Status;
using Workflow = Dorvolor.DataTypes.Entities.Workflow;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// The page's header, and the callbacks the Get* requests answer on the page's Dispatcher: an
    /// editor page overrides the ones whose data it shows.
    /// </summary>
    public partial class OurBaseEditorPage
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(OurBaseEditorPage), new FrameworkPropertyMetadata(null));

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        protected virtual void ReturnGridTemplateEntities(object sender, AsyncInvokeEventArgs<List<GridTemplate>> e)
        {
        }

        protected virtual void ReturnProcedureClassEntities(object sender, AsyncInvokeEventArgs<List<Class>> e)
        {
        }

        protected virtual void ReturnStatusEntities(object sender, AsyncInvokeEventArgs<List<Status>> e)
        {
        }

        protected virtual void ReturnWorkflowEntities(object sender, AsyncInvokeEventArgs<List<Workflow>> e)
        {
        }

        protected virtual void ReturnProcedureTypes(object sender, AsyncInvokeEventArgs<string> e)
        {
        }

        protected virtual void ReturnTxStylesEntities(object sender, AsyncInvokeEventArgs<List<TxStyle>> e)
        {
        }

        protected virtual void ReturnTxListsEntities(object sender, AsyncInvokeEventArgs<List<TxList>> e)
        {
        }

        protected virtual void ReturnProceduresForEditor(object sender, AsyncInvokeEventArgs<List<EditorProcedure>> e)
        {
        }

        protected virtual void ReturnSecurityModels(object sender, AsyncInvokeEventArgs<List<EditorSecurity>> e)
        {
        }

        protected virtual void ReturnProcedureGroups(object sender, AsyncInvokeEventArgs<List<EditorProcedureGroup>> e)
        {
        }

        protected virtual void ReturnPaymentAccounts(object sender, AsyncInvokeEventArgs<List<PaymentAccount>> e)
        {
        }
    }
}
