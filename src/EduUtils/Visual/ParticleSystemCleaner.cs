namespace EduUtils.Visual
{
    /// <summary>
    /// A particle system event that destroys its object when done
    /// </summary>
    public class ParticleSystemCleaner : ParticleSystemEvent
    {
        protected override void onDone()
        {
            Destroy(gameObject);
        }
    }
}
