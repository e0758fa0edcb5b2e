/*
 * Implements a table-driven state machine in which a StateTransition keys the pair of current
 * state and command. ModemProcess looks that pair up in Transitions to find the next state.
 * GetNext only reports the target and records the command, while MoveNext also stores it in
 * CurrentState. The base Transitions returns a new empty dictionary on every read, so a lookup
 * there finds no entry and throws; subclasses supply the table by overriding it.
 */
using System.Collections.Generic;

namespace BraleTra.ServiceTypes.Modem
{
  public class StateTransition
  {
    private readonly ProcessState _currentState;
    private readonly ModemCommands _command;
    
    public StateTransition(ProcessState currentState, ModemCommands command)
    {
      _currentState = currentState;
      _command = command;
    }

    public override int GetHashCode()
    {
      // Equal pairs give equal hashes, as Equals requires for dictionary keys.
      return 17 + 31 * _currentState.GetHashCode() + 31 * _command.GetHashCode();
    }

    public override bool Equals(object obj)
    {
      StateTransition other = obj as StateTransition;
      return other != null && this._currentState == other._currentState && this._command == other._command;
    }
  }

  public class ModemProcess
  {  
    protected virtual Dictionary<StateTransition, ProcessState> Transitions
    {
      get { return new Dictionary<StateTransition, ProcessState>(); }
    }

    public ProcessState CurrentState { get; protected set; }
    public ModemCommands CurrentCommand { get; private set; }
    
    public ProcessState GetNext(ModemCommands command)
    {
      // The command is recorded even when the lookup below then throws.
      CurrentCommand = command;

      StateTransition transition = new StateTransition(CurrentState, command);
      
      ProcessState nextState;
      if (!Transitions.TryGetValue(transition, out nextState))
        throw new System.Exception("Invalid transition: " + CurrentState + " -> " + command);
      
      return nextState;
    }
    
    public ProcessState MoveNext(ModemCommands command)
    {
      // CurrentState changes only if GetNext returns without throwing.
      CurrentState = GetNext(command);
      return CurrentState;
    }
  }
}
