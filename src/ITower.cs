/// <summary>
/// Tower contract: hide it, or set custom damage as IBullet also allows.
/// </summary>
public interface ITower
{
    void Hide();
    void SetCustomDamage(float damage);
}
