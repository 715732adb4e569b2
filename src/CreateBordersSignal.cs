using strange.extensions.signal.impl;

/// <summary>
/// Carries the borders' model (their mesh and container); CreateBordersCommand receives it.
/// </summary>
public class CreateBordersSignal : Signal<CreateBordersModel>
{
}
