/*
 * A StrangeIoC signal type with no parameters; a Dispatch call carries no data to listeners.
 */
using strange.extensions.signal.impl;

public class AttackFinishedSignal : Signal
{
}
