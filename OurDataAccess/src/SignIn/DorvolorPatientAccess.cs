using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Dorvolor.Client;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.Server.PresentationLayer;
using Globals = Dorvolor.Client.Globals;
using Office = Dorvolor.DataTypes.DataModel.Office;

namespace OurDataAccess.SignIn
{
    class DorvolorPatientAccess
    {
        public string GetOnDeckDataByPatientNameSearch(string searchData, int officeId)
        {
            return CommManager<IOperatory>.Invoke<string>("Operatory", client => client.GetOnDeckDataByPatientNameSearch(searchData, officeId));
        }

        public string GetOnDeckDataByFingerprint(byte[] biometricData)
        {
            return CommManager<IOperatory>.Invoke<string>("Operatory", client => client.GetOnDeckDataByFingerprint(biometricData));
        }

        internal void SignInPatient(int patientId, int appointmentId)
        {
            Guid controlId = Guid.NewGuid();    // Used as a unique identifications for when the control is submitted

            // In development mode, display the ids and pause!
            if (Globals.Data.IsSignInDevelopmentMode)
                System.Windows.MessageBox.Show(string.Format("PatientId: {0}\nAppointmentId: {1}\nControlId: {2}", patientId, appointmentId, controlId));

            try
            {
                CommManager<IOperatory>.Invoke("Operatory", client => client.SetOperatoryAction(appointmentId, patientId, OperatoryAction.SignIn, controlId));

                // In development mode, confirm the sign-in and pause!
                if (Globals.Data.IsSignInDevelopmentMode)
                    System.Windows.MessageBox.Show("Sign-in complete");
            }
            catch (Exception ex)
            {
                ExceptionManager.HandleClientException(ex, true, true);
            }
        }

        internal List<Alert> GetPatientAlerts(int patientId)
        {
            return CommManager<IOperatory>.Invoke<List<Alert>>("Operatory", client => client.GetOnDeckAlerts(patientId));
        }

        internal List<GenericDbItem> GetOffices(int officeIdToInclude = 0)
        {
            var offices = CommManager<IEditors>.Invoke<List<Office>>("Editors", client => client.GetOfficeEntities(), ".GetOfficeEntities()");
            if (offices == null)
                return new List<GenericDbItem>();

            return offices
                .Where(off => (off.IsInactive.HasValue && (off.IsInactive.Value == 0)) || off.Id == officeIdToInclude)
                .OrderBy(off => off.Abbreviation)
                .Select(off=> new GenericDbItem() { Id = off.Id, Name = string.Format("{0} - {1}", off.Abbreviation, off.Name) })
                .ToList();
        }
    }
}
