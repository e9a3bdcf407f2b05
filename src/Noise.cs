/*
 * Builds smooth 2D value noise from an integer seed. NoiseGeneration hashes a lattice point and
 * the seed into a value from just above -1 up to 1, and Smooth cosine-interpolates the four
 * lattice points around a real coordinate. NoiseAt sums Octaves such layers, doubling frequency
 * and multiplying amplitude by Persistence each time, then scales the clamped sum to the range -1
 * to 1.
 */
using System;

public class Noise {
    public Noise(int seed) : this(seed, 0.05) {
    }

    public Noise(int seed, double frequency) {
        Seed = seed;
        Octaves = 6;
        Amplitude = 2;
        Persistence = 0.25;
        Frequency = frequency;
    }

    public int Seed { get; private set; }

    public int Octaves { get; set; }

    public double Amplitude { get; set; }

    public double Persistence { get; set; }

    public double Frequency { get; set; }

    ///<summary>Calculates the noise at the given coordinate.</summary>
    public double NoiseAt(int x, int y) {
        // With the defaults the layer amplitudes 2, 0.5, 0.125 and onward add up to about 2.67, so
        // the clamp at 2.4 can clip the extremes before the division.
        const double MinValue = -2.4;
        const double MaxValue = 2.4;

        double total = 0;
        double frequency = Frequency;
        double amplitude = Amplitude;

        for (int i = 0; i < Octaves; i++) {
            total += Smooth(x * frequency, y * frequency) * amplitude;

            frequency *= 2;
            amplitude *= Persistence;
        }

        if (total < MinValue) total = MinValue;
        else if (total > MaxValue) total = MaxValue;

        return total / MaxValue;
    }

    public double NoiseGeneration(int x, int y) {
        int n = x + y * 57;
        // Integer arithmetic wraps on overflow here, as C# is unchecked unless told otherwise; the
        // mask keeps the value non-negative before scaling.
        n = (n << 13) ^ n;
        return (1.0 - ((n * (n * n * 15731 + 789221) + Seed) & 0x7fffffff) / 1073741824.0);
    }

    ///<summary>Calculates the cosine interpolation between 2 points.</summary>
    private double Interpolate(double x, double y, double a) {
        // fac eases from 0 at a = 0 to 1 at a = 1, passing 0.5 at the midpoint.
        double fac = (1 - System.Math.Cos(a * System.Math.PI)) * 0.5;
        return x * (1 - fac) + y * fac;
    }


    ///<summary>Calculates the smoothed noise.</summary>
    private double Smooth(double x, double y) {
        // The fractional parts of x and y weight these four corners, first along x, then along y.
        double fx = NoiseGeneration((int)x, (int)y);
        double nx = NoiseGeneration((int)x + 1, (int)y);
        double fy = NoiseGeneration((int)x, (int)y + 1);
        double ny = NoiseGeneration((int)x + 1, (int)y + 1);

        double ix1 = Interpolate(fx, nx, x - (int)x);
        double ix2 = Interpolate(fy, ny, x - (int)x);

        return Interpolate(ix1, ix2, y - (int)y);
    }
}
