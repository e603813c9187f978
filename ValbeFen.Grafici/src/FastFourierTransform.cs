/*
 * Computes spectra of real-valued sample arrays in two ways. fftMag runs an in-place radix-2 FFT
 * on copies of the real and imaginary parts and returns a scaled one-sided amplitude spectrum. The
 * dft methods evaluate the transform sum directly in O(N²) and return unscaled real, imaginary,
 * magnitude or phase values. fftMag stores the length and its log2 in static fields that bitrev
 * reads, so bitrev gives useful results only after fftMag has set them for the current length.
 */
namespace ValbeFen.Grafici {
	public static class FastFourierTransform {
        /// <summary>
        /// Set by fftMag on each call and read by bitrev; nu is the number of bits that bitrev
        /// reverses.
        /// </summary>
        private static int n;
        private static int nu;

        /// <summary>
        /// Reverses the low nu bits of j by peeling off the lowest bit on each pass and appending
        /// it to l2; with nu = 3, j = 6 (110) gives 3 (011).
        /// </summary>
        private static int bitrev(int j) {
            int ii, l = j;
            int l2 = 0;
            for (ii = 1; ii <= nu; ii++) {
                int l1 = l / 2;
                l2 = 2 * l2 + l - 2 * l1;
                l = l1;
            }
            return l2;
        }

        public static double[] fftMag(double[] x) {
            n = x.Length;

            // Truncated log base 2 of the length; it sets both the number of butterfly stages and
            // the bit width used by bitrev.
            nu = (int)(System.Math.Log((double)n) / System.Math.Log(2.0));
            int n2 = n / 2, nu1 = nu - 1, k = 0, i, l;
            double tr, ti, p, arg, c, s;
            double[] fr = new double[n];
            double[] fi = new double[n];
            double[] mod = new double[n / 2];

            for (l = 0; l < n; l++) {
                fr[l] = x[l];
                fi[l] = 0.0;
            }


            // Each stage pairs element k with k + n2 inside blocks of 2·n2. It multiplies the
            // upper element by e^(-i·arg), with the twiddle index taken from the bit-reversed high
            // bits of k, then halves n2 for the next stage.
            for (l = 1; l <= nu; l++) {
                while (k < n) {
                    for (i = 1; i <= n2; i++) {
                        p = bitrev(k >> nu1);
                        arg = 2 * System.Math.PI * p / (double)n;
                        c = System.Math.Cos(arg);
                        s = System.Math.Sin(arg);
                        tr = fr[k+n2]*c+fi[k+n2]*s;
                        ti = fi[k + n2] * c - fr[k + n2] * s;
                        fr[k + n2] = fr[k] - tr;
                        fi[k + n2] = fi[k] - ti;
                        fr[k] += tr;
                        fi[k] += ti;
                        ++k;
                    }
                    // Skips the upper half of the block, whose entries were already written as
                    // partners.
                    k += n2;
                }
                k = 0;
                nu1--;
                n2 /= 2;
            } 

            // The stages leave results in bit-reversed order; swapping only when i > k moves each
            // pair exactly once.
            for (k = 0; k < n; k++) {
                i = bitrev(k);
                if (i > k) {
                    tr = fr[k];
                    ti = fi[k];
                    fr[k] = fr[i];
                    fi[k] = fi[i];
                    fr[i] = tr;
                    fi[i] = ti;
                } 
            }

            // The DC term is divided by n and the others by n/2, so a cosine of amplitude A lying
            // on bin j gives mod[j] = A, and a constant signal of 1 gives mod[0] = 1.
            mod[0] = System.Math.Sqrt(fr[0]*fr[0]+ fi[0] * fi[0])/n;
            for (int j = 1; j < n / 2; j++) {
                mod[j] = 2.0 * System.Math.Sqrt(fr[j] * fr[j] + fi[j] * fi[j]) / n;
            }
            return mod;
        }

        /// <summary>
        /// Row 0 holds the real part and row 1 the imaginary part of each bin, summed directly
        /// without scaling.
        /// </summary>
        public static double[,] dft(double[] input) {
            int N = input.Length;
            double[,] y = new double[2, N];

            for (int k = 0; k < N; k++) {
                for (int n = 0; n < N; n++) {
                    y[0, k] += input[n] * System.Math.Cos(-2 * System.Math.PI * k * n / N);
                    y[1, k] += input[n] * System.Math.Sin(-2 * System.Math.PI * k * n / N);
                } 
            }
            return y;
        }

        // Calculates the
        // DFT of a completely Real valued signal
        // this procedure generates the real part of the fourier series
        public static double[] dftReal(double[] input) {
            int N = input.Length;
            double[] y = new double[N];
            for (int k = 0; k < N; k++) {
                for (int n = 0; n < N; n++) {
                    y[k] += input[n] * System.Math.Cos(-2 * System.Math.PI * k * n / N);
                }
            }
            return y;
        }

        // Calculates the
        // DFT of a completely Real valued signal
        // this procedure generates the immaginary part of the fourier series
        public static double[] dftImmaginary(double[] input) {
            int N = input.Length;
            double[] y = new double[N];
            for (int k = 0; k < N; k++) {
                for (int n = 0; n < N; n++) {
                    y[k] += input[n] * System.Math.Sin(-2 *System.Math. PI * k * n / N);
                }
            }
            return y;
        }

        // Calculates the
        // DFT of a completely Real valued signal
        // this procedure generates the magnitude of the fourier series
        public static double[] dftMagnitude(double[] input) {
            int N = input.Length;
            double[] y = new double[N];
            double[] real, immmaginary;

            real = new double[N];
            immmaginary = new double[N];

            for (int k = 0; k < N; k++) {
                real[k] = 0.0;
                immmaginary[k] = 0.0;
                for (int n = 0; n < N; n++) {
                    real[k] += input[n] * System.Math.Cos(-2 * System.Math.PI * k * n / N);
                    immmaginary[k] += input[n] * System.Math.Sin(-2 * System.Math.PI * k * n / N);
                } 
            } 

            // Unlike fftMag, the magnitudes cover all N bins and are not divided by N.
            for (int i = 0; i < N; i++)
                
                y[i] = System.Math.Sqrt(System.Math.Pow(real[i], 2) + System.Math.Pow(immmaginary[i], 2));    
            
            return y;
        } 

        // Calculates the
        // DFT of a completely Real valued signal
        // this procedure generates the magnitude and phase of the fourier series
        public static double[,] dftMagPhase(double[] input) {
            int N = input.Length;
            double[,] y = new double[2, N];
            double[] real, immmaginary;
            real = new double[N];
            immmaginary = new double[N];

            for (int k = 0; k < N; k++) {
                real[k] = 0.0;
                immmaginary[k] = 0.0;
                for (int n = 0; n < N; n++) {
                    real[k] += input[n] * System.Math.Cos(-2 * System.Math.PI * k * n / N);
                    immmaginary[k] += input[n] * System.Math.Sin(-2 * System.Math.PI * k * n / N);
                } 
            } 

            for (int i = 0; i < N; i++) {
                y[0, i] = System.Math.Sqrt(System.Math.Pow(real[i], 2) + System.Math.Pow(immmaginary[i], 2));
                // Atan2 gives the phase in radians from -π to π, and 0 for a bin whose real and
                // imaginary sums are both 0.
                y[1, i] = System.Math.Atan2(immmaginary[i], real[i]);
            }
            
            return y;
        } 
    }
}
