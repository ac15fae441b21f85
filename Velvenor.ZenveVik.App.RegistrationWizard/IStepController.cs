/*
 * Exec takes one Cmd and returns a Status plus the next user control; OnNewCommands publishes Cmd
 * lists, and IsFirstStep/IsLastStep report position.
 */
using System.Collections.Generic;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    enum Cmd
    {
       Next, Back, Cancel, Close 
    }

    delegate void NewCommands(List<Cmd> commands);

    internal interface IStepController
    {
        event NewCommands OnNewCommands;
        Status Exec(Cmd cmd, out UserControlDefault nextUserControl);
 
        bool IsLastStep();
        bool IsFirstStep();
    }
}
