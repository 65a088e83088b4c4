// Placeholder for the mask shader: the effect source is absent, and the SlimDX stand-in compiles nothing.
