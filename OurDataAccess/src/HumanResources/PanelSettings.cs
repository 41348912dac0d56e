using Microsoft.Win32;
using System;

namespace OurDataAccess.HumanResources
{
    public class PanelSettings
    {  
        private static string GetReg(string regSubKey, string regVar)
        {
            RegistryKey rk;      // Define a variable for the RegistryKey object.
            rk = Registry.CurrentUser.OpenSubKey(regSubKey);       // Open the parent key.
     
            if (rk != null)
                return (string)rk.GetValue(regVar);		// Return the request key (if possible)
            else
                return string.Empty;
        }

        private static bool SetReg(string regSubKey, string regVar, string regValue)
        {
            try
            {       // Setting
                    RegistryKey rk;
                    rk = Registry.CurrentUser.CreateSubKey(regSubKey);						// This automatically overrites a key if it already exists.	
                    rk.SetValue(regVar, regValue, Microsoft.Win32.RegistryValueKind.String);// Create a (string) value, in other words, write someting to the key!	
                    return true;
            }
            catch
            {
                return false;
            }
        }    

        // The remaining code is a bunch of registry "helper" functions that return the registry value.
        // A string is returned, and the code assumes that a String is stored There

        public static int PersonalPanelPosition
        {
            get
            {
                try{return System.Convert.ToInt32(GetReg(@"Software\OrthoII\HR", "PersonalPanelPosition"));}
                catch{return 0;}
            }
            set{SetReg(@"Software\OrthoII\HR", "PersonalPanelPosition", value.ToString());}
        }

        public static bool PersonalPanelVisible
        {   
            get
            {     if (GetReg(@"Software\OrthoII\HR", "PersonalPanelVisible") == "0")
                        return false;
                  else
                        return true; //Default settings is visible
            }
            set
            {   if (value)
                    SetReg(@"Software\OrthoII\HR", "PersonalPanelVisible", "1");
                else
                    SetReg(@"Software\OrthoII\HR", "PersonalPanelVisible", "0");
            }
        }

        public static int ChecklistPanelPosition
        {
            get
            {
                try { return System.Convert.ToInt32(GetReg(@"Software\OrthoII\HR", "ChecklistPanelPosition")); }
                catch { return 0; }
            }
            set { SetReg(@"Software\OrthoII\HR", "ChecklistPanelPosition", value.ToString()); }
        }

        public static bool ChecklistPanelVisible
        {
            get
            {
                if (GetReg(@"Software\OrthoII\HR", "ChecklistPanelVisible") == "1")
                    return true;
                else
                    return false; //Default settings is not visible
            }
            set
            {
                if (value)
                    SetReg(@"Software\OrthoII\HR", "ChecklistPanelVisible", "1");
                else
                    SetReg(@"Software\OrthoII\HR", "ChecklistPanelVisible", "0");
            }
        }

        public static int CompensationPanelPosition
        {
            get
            {
                try{return System.Convert.ToInt32(GetReg(@"Software\OrthoII\HR", "CompensationPanelPosition"));}
                catch{return 0;}
            }
            set{SetReg(@"Software\OrthoII\HR", "CompensationPanelPosition", value.ToString());}
        }

        public static bool CompensationPanelVisible
        {
            get
            {
                if (GetReg(@"Software\OrthoII\HR", "CompensationPanelVisible") == "1")
                    return true;
                else
                    return false; //Default settings is not visible
            }
            set
            {
                if (value)
                    SetReg(@"Software\OrthoII\HR", "CompensationPanelVisible", "1");
                else
                    SetReg(@"Software\OrthoII\HR", "CompensationPanelVisible", "0");
            }
        }

        public static bool CompHistoryPanelVisible
        {
            get
            {
                if (GetReg(@"Software\OrthoII\HR", "CompHistoryPanelVisible") == "1")
                    return true;
                else
                    return false; //Default settings is not visible
            }
            set
            {
                if (value)
                    SetReg(@"Software\OrthoII\HR", "CompHistoryPanelVisible", "1");
                else
                    SetReg(@"Software\OrthoII\HR", "CompHistoryPanelVisible", "0");
            }
        }

        public static int CompHistoryPanelPosition
        {
            get
            {
                try
                {
                    return System.Convert.ToInt32(GetReg(@"Software\OrthoII\HR", "CompHistoryPanelPosition"));
                }
                catch
                {
                    return 0;
                }
            }
            set { SetReg(@"Software\OrthoII\HR", "CompHistoryPanelPosition", value.ToString()); }
        }

        public static int CorrespondencePanelPosition
        {
            get
            {
                try{return System.Convert.ToInt32(GetReg(@"Software\OrthoII\HR", "CorrespondencePanelPosition"));}
                catch{return 0;}
            }
            set{SetReg(@"Software\OrthoII\HR", "CorrespondencePanelPosition", value.ToString());}
        }

        public static bool CorrespondencePanelVisible
        {
            get
            {
                if (GetReg(@"Software\OrthoII\HR", "CorrespondencePanelVisible") == "1")
                    return true;
                else
                    return false; //Default settings is not visible
            }
            set
            {
                if (value)
                    SetReg(@"Software\OrthoII\HR", "CorrespondencePanelVisible", "1");
                else
                    SetReg(@"Software\OrthoII\HR", "CorrespondencePanelVisible", "0");
            }
        }

        public static int EmergencyPanelPosition
        {
            get
            {
                try{return System.Convert.ToInt32(GetReg(@"Software\OrthoII\HR", "EmergencyPanelPosition"));}
                catch{return 0;}
            }
            set{SetReg(@"Software\OrthoII\HR", "EmergencyPanelPosition", value.ToString());}
        }

        public static bool EmergencyPanelVisible
        {
            get
            {
                if (GetReg(@"Software\OrthoII\HR", "EmergencyPanelVisible") == "1")
                    return true;
                else
                    return false; //Default settings is not visible
            }
            set
            {
                if (value)
                    SetReg(@"Software\OrthoII\HR", "EmergencyPanelVisible", "1");
                else
                    SetReg(@"Software\OrthoII\HR", "EmergencyPanelVisible", "0");
            }
        }

        public static int FamilyPanelPosition
        {
            get
            {
                try{return System.Convert.ToInt32(GetReg(@"Software\OrthoII\HR", "FamilyPanelPosition"));}
                catch{return 0;}
            }
            set{SetReg(@"Software\OrthoII\HR", "FamilyPanelPosition", value.ToString());}
        }

        public static bool FamilyPanelVisible
        {
            get
            {
                if (GetReg(@"Software\OrthoII\HR", "FamilyPanelVisible") == "1")
                    return true;
                else
                    return false; //Default settings is not visible
            }
            set
            {
                if (value)
                    SetReg(@"Software\OrthoII\HR", "FamilyPanelVisible", "1");
                else
                    SetReg(@"Software\OrthoII\HR", "FamilyPanelVisible", "0");
            }
        }

        public static int NotepadPanelPosition
        {
            get
            {
                try{return System.Convert.ToInt32(GetReg(@"Software\OrthoII\HR", "NotepadPanelPosition"));}
                catch{return 0;}
            }
            set{SetReg(@"Software\OrthoII\HR", "NotepadPanelPosition", value.ToString());}
        }

        public static bool NotepadPanelVisible
        {
            get
            {
                if (GetReg(@"Software\OrthoII\HR", "NotepadPanelVisible") == "1")
                    return true;
                else
                    return false; //Default settings is not visible
            }
            set
            {
                if (value)
                    SetReg(@"Software\OrthoII\HR", "NotepadPanelVisible", "1");
                else
                    SetReg(@"Software\OrthoII\HR", "NotepadPanelVisible", "0");
            }
        }

        public static int OfficePanelPosition
        {
            get
            {
                try{return System.Convert.ToInt32(GetReg(@"Software\OrthoII\HR", "OfficePanelPosition"));}
                catch{return 0;}
            }
            set{SetReg(@"Software\OrthoII\HR", "OfficePanelPosition", value.ToString());}
        }

        public static bool OfficePanelVisible
        {
            get
            {
                if (GetReg(@"Software\OrthoII\HR", "OfficePanelVisible") == "1")
                    return true;
                else
                    return false; //Default settings is not visible
            }
            set
            {
                if (value)
                    SetReg(@"Software\OrthoII\HR", "OfficePanelVisible", "1");
                else
                    SetReg(@"Software\OrthoII\HR", "OfficePanelVisible", "0");
            }
        }

        public static string CollapsedPanelAlignment
        {
            get{return GetReg(@"Software\OrthoII\HR", "CollapsedPanelAlignment");}
            set{SetReg(@"Software\OrthoII\HR", "CollapsedPanelAlignment", value);}
        }
    }
}
