// Placeholder for the blt shader: the effect source is absent, and the SlimDX stand-in compiles nothing.
