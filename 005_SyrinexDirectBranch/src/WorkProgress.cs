/*
 * Holds the state of a stepped task (total and current step, a message and a working flag) and
 * raises PropertyChanged after every property assignment so a bound view can follow progress. The
 * step methods all write through CurrentStep, so each call raises one notification and returns the
 * same instance for chaining. No value is clamped; stepping past TotalSteps or below zero is
 * stored as given.
 */
using System.ComponentModel;

namespace Syrinex.Direct.Branch {
    public class WorkProgress : INotifyPropertyChanged {
        private int _TotalSteps;
        private string _Message;
        private int _CurrentStep;

        public string Message {
            get { return _Message; }
            set {
                _Message = value;
                // Raised on every assignment, even when the new value equals the old one.
                OnPropertyChanged(this, new PropertyChangedEventArgs("Message"));
            }
        }

        public int TotalSteps {
            get { return _TotalSteps; }
            set {
                _TotalSteps = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs("TotalSteps"));
            }
        }

        public bool IsWorking {
            get { return _IsWorking; }
            set {
                _IsWorking = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs("IsWorking"));
            }
        }

        public int CurrentStep{
            get { return _CurrentStep; }
            set {
                _CurrentStep = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs("CurrentStep"));
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs args){
            // With no subscribers nothing is raised.
            if (PropertyChanged != null){
                PropertyChanged(sender, args);
            }
        }

        public WorkProgress SetStep(int current){
            CurrentStep = current;
            return this;
        }

        public WorkProgress StepBy(int numberOfSteps){
            // From 3, StepBy(2) stores 5 and raises one CurrentStep notification.
            CurrentStep += numberOfSteps;
            return this;
        }

        public WorkProgress Step(){
            return StepBy(1);
        }

        public WorkProgress StepMax(){
            CurrentStep = TotalSteps;
            return this;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Starts true, so a new instance reports working until cleared.
        /// </summary>
        private bool _IsWorking = true;
	}
}
