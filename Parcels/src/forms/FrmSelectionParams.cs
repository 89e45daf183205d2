/*
 * Dialog that collects selection settings. It lists the object-type codes for the chosen geometry,
 * all pre-checked, and the drawing's layers, all unchecked. The caller must set GeometryType
 * before showing the form, because Load reads it to fill the type list. On OK it packs the checked
 * types and layers into SelectParams. SelectParams stays null unless OK succeeds.
 */
using Parcels.classes;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Parcels.forms
{
    public partial class FrmSelectionParams : Form
    {
        public FrmSelectionParams()
        {
            InitializeComponent();
        }

        public enum GType
        {
            Linear = 1,
            Polygonal = 2,
            PUntual = 3
        }

        /// <summary>
        /// Only Linear, Polygonal and PUntual fill the type list. Any other value, including the
        /// default 0, leaves the list empty, so OK keeps showing the at-least-one-type message.
        /// </summary>
        public GType GeometryType { get; set; }

        public SelectionParams SelectParams { get; set; } = null;

        private void LoadTranslations()
        {
            Text = AppModule.Translate("PARAMS_SELECTION", "Selection params");

            GrpObjectTypes.Text = AppModule.Translate("OBJECT_TYPES", "Object types");
            GrpLayers.Text = AppModule.Translate("LIST_LAYER", "List layers");
            ChkManualSelection.Text = AppModule.Translate("SELECT_OBJECTS_MANUALLY", "Select objects manually");
        }

        /// <summary>
        /// Each geometry group adds its own fixed set of ObjType codes and then checks every item,
        /// so by default all types of that geometry are selected.
        /// </summary>
        private void LoadObjectTypes()
        {
            switch (GeometryType)
            {
                case GType.Linear:
                    LstObjectTypes.Items.Add(new ObjType(1));
                    LstObjectTypes.Items.Add(new ObjType(2));
                    LstObjectTypes.Items.Add(new ObjType(3));
                    break;
                case GType.Polygonal:
                    LstObjectTypes.Items.Add(new ObjType(4));
                    LstObjectTypes.Items.Add(new ObjType(5));
                    break;
                case GType.PUntual:
                    LstObjectTypes.Items.Add(new ObjType(6));
                    LstObjectTypes.Items.Add(new ObjType(7));
                    LstObjectTypes.Items.Add(new ObjType(8));
                    LstObjectTypes.Items.Add(new ObjType(9));
                    break;
            }

            for (int i = 0; i < LstObjectTypes.Items.Count; i++)
            {
                LstObjectTypes.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// Layers come from AcFunctions.GetListLayers in the order it returns them and start
        /// unchecked.
        /// </summary>
        private void LoadLayers()
        {
            List<string> layers = AcFunctions.GetListLayers();

            foreach (var layer in layers)
            {
                LstLayers.Items.Add(layer);
            }

            for (int i = 0; i < LstLayers.Items.Count; i++)
            {
                LstLayers.SetItemChecked(i, false);
            }
        }

        private void FrmSelectionParams_Load(object sender, EventArgs e)
        {
            LoadTranslations();

            LoadObjectTypes();
            LoadLayers();
        }

        /// <summary>
        /// At least one object type must be checked, otherwise the message is shown and the dialog
        /// stays open. The layer list may be empty. The enum is passed as its integer value 1, 2 or
        /// 3.
        /// </summary>
        private void BtOK_Click(object sender, EventArgs e)
        {
            List<ObjType> objectTypes = new List<ObjType>();
            List<string> layers = new List<string>();

            for (int i = 0; i < LstObjectTypes.Items.Count; i++)
            {
                if (LstObjectTypes.GetItemChecked(i))
                    objectTypes.Add((ObjType)LstObjectTypes.Items[i]);
            }

            if (objectTypes.Count == 0)
            {
                LblMsg.Text = AppModule.Translate("LEAST_ONE_OBJECT_TYPE", "You must select at least one object type");
                return;
            }

            for (int i = 0; i < LstLayers.Items.Count; i++)
            {
                if (LstLayers.GetItemChecked(i))
                    layers.Add(LstLayers.Items[i].ToString());
            }

            SelectParams = new SelectionParams((int)GeometryType, ChkManualSelection.Checked, objectTypes, layers);
            DialogResult = DialogResult.OK;
        }
    }
}
