/*
 * Defines five controllers that differ from their shared base class only in which record model
 * they build. Each forwards its five constructor arguments unchanged to the base constructor and
 * overrides CreateDependentRecordModel to return a new model of its own type, built from the
 * record data, source name and vision data it receives. The dispatcher and progress wrapper go
 * only to the base, never to a model.
 */
using Melvitia.Record.RecordGUI.Models.Commeter;
using Melvitia.Record.RecordGUI.Models.MSUnit;
using Melvitia.Record.RecordGUI.Models.Multilogger;
using Melvitia.Record.RecordGUI.Models.RSLogger;
using Melvitia.Record.RecordGUI.Models.ULogger;
using Melvitia.RecordCodecs;
using Melvitia.Turtle.ControlLibrary.Wrappers;
using Melvitia.VisionDataModel;
using Abt.Controls.SciChart;

namespace Melvitia.Record.RecordGUI
{
    /// <summary>
    /// Controller whose dependent model is a RecordCommeterModel; every other behaviour comes from
    /// RecordGUIController.
    /// </summary>
    public class RecordGUICommeterController : RecordGUIController
    {
        /// <summary>
        /// The empty body means this type keeps no state of its own; all five arguments go to the
        /// base unchanged.
        /// </summary>
        public RecordGUICommeterController(RecordData recordData, 
            System.Windows.Threading.Dispatcher mainDispatcher, 
            string sourceName, 
            VisionDataModel.VisionDataModel aVisionData,
            CommandStateProgressWrapper commandStateProgressWrapper) 
            : base(recordData, mainDispatcher, sourceName, aVisionData, commandStateProgressWrapper)
        {
            
        }

        /// <summary>
        /// Builds a new model on each call, so two calls give two separate instances that share the
        /// same recordData and aVisionData references.
        /// </summary>
        protected override Models.RecordModel CreateDependentRecordModel(RecordData recordData, string sourceName, VisionDataModel.VisionDataModel aVisionData)
        {
            return new RecordCommeterModel(recordData, sourceName, aVisionData);
        }
    }

    public class RecordGUIMSUnitController : RecordGUIController
    {
        public RecordGUIMSUnitController(RecordData recordData,
            System.Windows.Threading.Dispatcher mainDispatcher,
            string sourceName,
            VisionDataModel.VisionDataModel aVisionData,
            CommandStateProgressWrapper commandStateProgressWrapper)
            : base(recordData, mainDispatcher, sourceName, aVisionData, commandStateProgressWrapper)
        {

        }

        /// <summary>
        /// Same factory shape as the other controllers, returning a RecordMSUnitModel built from
        /// the three arguments as given.
        /// </summary>
        protected override Models.RecordModel CreateDependentRecordModel(RecordData recordData, string sourceName, VisionDataModel.VisionDataModel aVisionData)
        {
            return new RecordMSUnitModel(recordData, sourceName, aVisionData);
        }
    }

    public class RecordGUIMultiloggerController : RecordGUIController
    {
        public RecordGUIMultiloggerController(RecordData recordData,
            System.Windows.Threading.Dispatcher mainDispatcher,
            string sourceName,
            VisionDataModel.VisionDataModel aVisionData,
            CommandStateProgressWrapper commandStateProgressWrapper)
            : base(recordData, mainDispatcher, sourceName, aVisionData, commandStateProgressWrapper)
        {

        }

        /// <summary>
        /// The arguments pass through without checks, so a null recordData or sourceName reaches
        /// the model constructor as is.
        /// </summary>
        protected override Models.RecordModel CreateDependentRecordModel(RecordData recordData, string sourceName, VisionDataModel.VisionDataModel aVisionData)
        {
            return new RecordMultiloggerModel(recordData, sourceName, aVisionData);
        }
    }

    public class RecordGUIRSLoggerController : RecordGUIController
    {
        public RecordGUIRSLoggerController(RecordData recordData,
            System.Windows.Threading.Dispatcher mainDispatcher,
            string sourceName,
            VisionDataModel.VisionDataModel aVisionData,
            CommandStateProgressWrapper commandStateProgressWrapper)
            : base(recordData, mainDispatcher, sourceName, aVisionData, commandStateProgressWrapper)
        {

        }

        /// <summary>
        /// The concrete RecordRSLoggerModel is returned as Models.RecordModel, so the caller sees
        /// only the base type.
        /// </summary>
        protected override Models.RecordModel CreateDependentRecordModel(RecordData recordData, string sourceName, VisionDataModel.VisionDataModel aVisionData)
        {
            return new RecordRSLoggerModel(recordData, sourceName, aVisionData);
        }
    }

    public class RecordGUIULoggerController : RecordGUIController
    {
        public RecordGUIULoggerController(RecordData recordData,
            System.Windows.Threading.Dispatcher mainDispatcher,
            string sourceName,
            VisionDataModel.VisionDataModel aVisionData,
            CommandStateProgressWrapper commandStateProgressWrapper)
            : base(recordData, mainDispatcher, sourceName, aVisionData, commandStateProgressWrapper)
        {

        }

        /// <summary>
        /// Only the three model arguments are available here, since the dispatcher and progress
        /// wrapper were handed to the base.
        /// </summary>
        protected override Models.RecordModel CreateDependentRecordModel(RecordData recordData, string sourceName, VisionDataModel.VisionDataModel aVisionData)
        {
            return new RecordULoggerModel(recordData, sourceName, aVisionData);
        }
    }
}
