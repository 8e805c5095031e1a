// Stand-in for the engine's ParticleSystem: play state, module settings and the particle buffer are
// held; nothing is simulated or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
    public enum ParticleSystemEmissionType { Time, Distance }
    public enum ParticleSystemCullingMode { Automatic, PauseAndCatchup, Pause, AlwaysSimulate }

    public class ParticleSystem : Component
    {
        Particle[] particles = new Particle[0];
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public bool isStopped { get { return !isPlaying && !isPaused; } }
        /// <summary>
        /// Nothing ages or dies here, so the count changes only through Emit, Clear, Stop with
        /// clearing and SetParticles, unlike Unity, where it counts live particles.
        /// </summary>
        public int particleCount { get { return particles.Length; } }
        public float time { get; set; }
        public float startSize { get; set; } = 1f;
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public Color startColor { get; set; } = Color.white;
        public float gravityModifier { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public float emissionRate { get; set; } = 10f;
        public bool loop { get; set; } = true;
        public int maxParticles { get; set; } = 1000;
        public bool enableEmission { get; set; } = true;

        public void Play() { Play(true); }
        /// <summary>
        /// withChildren is ignored here, as in the Stop, Pause and Clear overloads, so only this
        /// system changes, unlike Unity, which also acts on child systems.
        /// </summary>
        public void Play(bool withChildren) { isPlaying = true; isPaused = false; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { isPlaying = false; isPaused = false; }
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { Stop(withChildren); if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) Clear(); }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { if (isPlaying) { isPlaying = false; isPaused = true; } }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { particles = new Particle[0]; }
        public void Emit(int count)
        {
            var list = new List<Particle>(particles);
            for (int i = 0; i < count && list.Count < maxParticles; i++)
                list.Add(new Particle { position = transform.position, startSize = startSize, startLifetime = startLifetime, remainingLifetime = startLifetime, startColor = startColor });
            particles = list.ToArray();
        }
        /// <summary>
        /// The emit parameters are ignored here, unlike Unity, which applies their position,
        /// velocity and colour.
        /// </summary>
        public void Emit(EmitParams emitParams, int count) { Emit(count); }
        public int GetParticles(Particle[] buffer)
        {
            int n = Math.Min(buffer.Length, particles.Length);
            Array.Copy(particles, buffer, n);
            return n;
        }
        public void SetParticles(Particle[] buffer, int size)
        {
            particles = new Particle[Math.Min(size, buffer.Length)];
            Array.Copy(buffer, particles, particles.Length);
        }
        public void SetParticles(Particle[] buffer) { SetParticles(buffer, buffer.Length); }

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }
        public ShapeModule shape { get { return new ShapeModule(this); } }
        public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule(this); } }
        internal float shapeRadius = 1f;
        internal MinMaxCurve velocityX, velocityY, velocityZ;
        internal bool velocityEnabled;
        internal float shapeLength = 5f;
        internal Mesh shapeMesh;
        internal Vector3 shapeScale = Vector3.one;
        internal ParticleSystemEmissionType emissionType;
        internal ParticleSystemCullingMode cullingMode;

        public struct MinMaxCurve
        {
            public float constant { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }
            public MinMaxCurve(float constant) : this() { this.constant = constantMin = constantMax = constant; }
            public MinMaxCurve(float min, float max) : this() { constantMin = min; constantMax = max; constant = max; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }
        public struct MinMaxGradient
        {
            public Color color { get; set; }
            public MinMaxGradient(Color color) : this() { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            /// <summary>
            /// Setting a curve keeps only its constant, so new MinMaxCurve(1, 3) is stored and read
            /// back as 3 with min and max both 3, unlike Unity, which keeps the range.
            /// </summary>
            public MinMaxCurve startSize { get { return ps.startSize; } set { ps.startSize = value.constant; } }
            public MinMaxCurve startLifetime { get { return ps.startLifetime; } set { ps.startLifetime = value.constant; } }
            public MinMaxCurve startSpeed { get { return ps.startSpeed; } set { ps.startSpeed = value.constant; } }
            public MinMaxCurve gravityModifier { get { return ps.gravityModifier; } set { ps.gravityModifier = value.constant; } }
            public MinMaxGradient startColor { get { return ps.startColor; } set { ps.startColor = value.color; } }
            public int maxParticles { get { return ps.maxParticles; } set { ps.maxParticles = value; } }
            public bool loop { get { return ps.loop; } set { ps.loop = value; } }
            public ParticleSystemCullingMode cullingMode { get { return ps.cullingMode; } set { ps.cullingMode = value; } }
        }
        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get { return ps.enableEmission; } set { ps.enableEmission = value; } }
            public MinMaxCurve rate { get { return ps.emissionRate; } set { ps.emissionRate = value.constant; } }
            public MinMaxCurve rateOverTime { get { return ps.emissionRate; } set { ps.emissionRate = value.constant; } }
            public ParticleSystemEmissionType type { get { return ps.emissionType; } set { ps.emissionType = value; } }
        }
        public struct ShapeModule
        {
            readonly ParticleSystem ps;
            internal ShapeModule(ParticleSystem ps) { this.ps = ps; }
            public float radius { get { return ps.shapeRadius; } set { ps.shapeRadius = value; } }
            public float length { get { return ps.shapeLength; } set { ps.shapeLength = value; } }
            public Mesh mesh { get { return ps.shapeMesh; } set { ps.shapeMesh = value; } }
            public Vector3 scale { get { return ps.shapeScale; } set { ps.shapeScale = value; } }
        }
        public struct VelocityOverLifetimeModule
        {
            readonly ParticleSystem ps;
            internal VelocityOverLifetimeModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxCurve x { get { return ps.velocityX; } set { ps.velocityX = value; } }
            public MinMaxCurve y { get { return ps.velocityY; } set { ps.velocityY = value; } }
            public MinMaxCurve z { get { return ps.velocityZ; } set { ps.velocityZ = value; } }
            public bool enabled { get { return ps.velocityEnabled; } set { ps.velocityEnabled = value; } }
        }
        public struct EmitParams
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public Color32 startColor { get; set; }
        }
        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float startSize { get; set; }
            public float startLifetime { get; set; }
            public float remainingLifetime { get; set; }
            public Color32 startColor { get; set; }
            public float rotation { get; set; }
            /// <summary>
            /// Size over lifetime is not applied here, so the start size comes back unchanged.
            /// </summary>
            public float GetCurrentSize(ParticleSystem system) { return startSize; }
        }
    }

    public struct ParticleCollisionEvent
    {
        public Vector3 intersection { get; set; }
        public Vector3 normal { get; set; }
        public Vector3 velocity { get; set; }
    }

    public static class ParticlePhysicsExtensions
    {
        public static int GetCollisionEvents(this ParticleSystem ps, GameObject go, List<ParticleCollisionEvent> collisionEvents)
        {
            collisionEvents.Clear();
            return 0;
        }
        public static int GetCollisionEvents(this ParticleSystem ps, GameObject go, ParticleCollisionEvent[] collisionEvents) { return 0; }
    }
}
