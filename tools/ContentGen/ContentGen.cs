// Writes the game's placeholder content: the art, sounds and fonts of the game are not in the
// project, so every asset the code loads gets a blank stand-in of its type, written straight
// as .xnb (see README, "Placeholders"): plain-colour textures, short silence for sounds and
// songs, DejaVu Sans for fonts, a small lit-colour effect and an octahedron model.
// The names come from the code itself (AssetNames), so no list is kept by hand.
//   usage: ContentGen <content folder> <source folder>...
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using StbTrueTypeSharp;

namespace ContentGen
{
    public static class AssetNames
    {
        /// <summary>
        /// Rule order matters: each index lines up with ruleTypes, so the first rule takes its type
        /// from the generic argument, while the others capture an empty type group and get a fixed
        /// type instead.
        /// </summary>
        static readonly Regex[] rules =
        {
            // Content.Load<T>("name")
            new Regex(@"Load ?<(?<type>\w+)> ?\(\s*(?<name>@?""[^""]+"")"),
            // MusicManager.ChangeTrack loads the song of that name.
            new Regex(@"ChangeTrack\((?<name>@?""[^""]+"")\)(?<type>)"),
            // RockManager.LoadModel loads the model of that name.
            new Regex(@"LoadModel\((?<name>@?""[^""]+"")(?<type>)"),
            // Survival keeps the names of its backgrounds in an array.
            new Regex(@"backGroundTextures\[\d+\] = (?<name>@?""[^""]+"")(?<type>)"),
        };
        /// <summary>
        /// A null entry means the type comes from the match's type group; rule 0 is the only one
        /// whose group captures anything.
        /// </summary>
        static readonly string[] ruleTypes = { null, "Song", "Model", "Texture2D" };

        /// <summary>Every (type, asset name) that the .cs files below the folders load.</summary>
        public static SortedSet<(string Type, string Name)> Collect(IEnumerable<string> sourceFolders)
        {
            // A SortedSet of tuples drops repeats, so a name loaded in many places is written
            // once, and gives a stable order by type, then name.
            var assets = new SortedSet<(string, string)>();
            foreach (string file in sourceFolders.SelectMany(f => Directory.GetFiles(f, "*.cs", SearchOption.AllDirectories)))
            {
                string code = File.ReadAllText(file);
                for (int i = 0; i < rules.Length; i++)
                {
                    foreach (Match m in rules[i].Matches(code))
                    {
                        // The name group includes its quotes and any @. For @"Sprites\Ship" the
                        // first two characters and the last one are cut, leaving Sprites\Ship. For
                        // "Sprites\\Ship" only the quotes are cut, and the doubled backslash
                        // becomes one. Other escapes are kept as written.
                        string literal = m.Groups["name"].Value;
                        string name = literal.StartsWith("@") ? literal.Substring(2, literal.Length - 3)
                            : literal.Substring(1, literal.Length - 2).Replace(@"\\", @"\");
                        assets.Add((ruleTypes[i] ?? m.Groups["type"].Value, name));
                    }
                }
                // Data/Stage builds its voice names from the level and the stage, each 0 to 3
                // (CampaignGame.EndGame), counted from 1.
                foreach (Match m in Regex.Matches(code, @"Load<(\w+)>\s*\(""([^""]+)"" \+ \(level \+ 1\) \+ ""(\w+)"" \+ \(stage \+ 1\) \+ ""(\w+)""\)"))
                {
                    // Each such expression yields 16 names, levels 1 to 4 by stages 1 to 4. With
                    // pieces P, M and S the names run P1M1S, P1M2S and on to P4M4S, all under the
                    // type in the generic argument.
                    for (int level = 1; level <= 4; level++)
                        for (int stage = 1; stage <= 4; stage++)
                            assets.Add((m.Groups[1].Value, m.Groups[2].Value.Replace(@"\\", @"\") + level + m.Groups[3].Value + stage + m.Groups[4].Value));
                }
            }
            return assets;
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            // The first argument is the output folder and all later ones are source folders; with
            // no arguments, args[0] throws before anything is written.
            string contentFolder = args[0];
            foreach (var (type, name) in AssetNames.Collect(args.Skip(1)))
            {
                // Asset names keep the source's backslashes, so these are turned into forward
                // slashes to form subfolders: Sprites\Ship becomes Sprites/Ship.xnb inside the
                // content folder.
                string path = Path.Combine(contentFolder, name.Replace('\\', '/') + ".xnb");
                // Existing files are left alone, so content already in the folder is never
                // overwritten and a rerun writes only newly found names.
                if (File.Exists(path)) continue;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // The type string is the generic argument exactly as written in the source. A type
                // not listed here, or one written with its namespace, reaches the exception below
                // and stops the run, with earlier files already written.
                switch (type)
                {
                    case "Texture2D": Write(path, new[] { "Microsoft.Xna.Framework.Content.Texture2DReader" }, w => Texture(w, name)); break;
                    case "SoundEffect": Write(path, new[] { "Microsoft.Xna.Framework.Content.SoundEffectReader" }, Silence); break;
                    case "Song": Song(path); break;
                    case "SpriteFont": Font(path, name); break;
                    case "Effect": Write(path, new[] { "Microsoft.Xna.Framework.Content.EffectReader" }, Effect); break;
                    case "Model": Model(path); break;
                    default: throw new InvalidOperationException("No placeholder for " + type + " " + name);
                }
            }
            return 0;
        }

        /// <summary>An .xnb: header, type readers, no shared resources unless body writes them, then reader 1 and the body.</summary>
        static void Write(string path, string[] readers, Action<BinaryWriter> body, int sharedResources = 0)
        {
            // The body is built in memory first because the header's size field needs the total
            // length.
            var content = new MemoryStream();
            var w = new BinaryWriter(content);
            // Type readers are listed as a 7-bit count, then each name with version 0; later
            // objects refer to them by 1-based position in this list.
            w.Write7BitEncodedInt(readers.Length);
            foreach (string reader in readers)
            {
                w.Write(reader);
                w.Write(0);
            }
            w.Write7BitEncodedInt(sharedResources);
            // The primary object starts with its reader index; 1 picks the first name in readers,
            // so every caller puts its main reader first.
            w.Write7BitEncodedInt(1);
            body(w);
            w.Flush();
            using (var file = new BinaryWriter(File.Create(path)))
            {
                file.Write(Encoding.ASCII.GetBytes("XNBd"));
                file.Write((byte)5);
                file.Write((byte)0);
                // The size counts the whole file: 10 header bytes (XNBd, version, flags and this
                // int) plus the content, so 90 bytes of content give 100. Flags 0 means
                // uncompressed.
                file.Write((int)content.Length + 10);
                file.Write(content.ToArray());
            }
        }

        static void Texture(BinaryWriter w, string name)
        {
            // Names not matched below get a 32 by 32 white image.
            int width = 32, height = 32;
            byte[] rgb = { 255, 255, 255 };
            if (Regex.IsMatch(name, "[Bb]ack[Gg]round|ScreenShot|con_top"))
            {
                width = 1280; height = 720; rgb = new byte[] { 12, 12, 28 };
            }
            else if (name.StartsWith("Asteroid")) { width = height = 128; rgb = new byte[] { 130, 120, 110 }; }
            else if (name.StartsWith("SpaceShip")) { width = height = 64; rgb = name.EndsWith("1") ? new byte[] { 90, 200, 255 } : new byte[] { 255, 160, 60 }; }
            else if (name == "Bullet") { width = height = 8; }
            else if (name == "EightCornerSpriteSheet") { width = 9 * 32; }
            // The pixel function ignores its index, so every pixel has the same colour with alpha
            // 255.
            TextureData(w, width, height, i => rgb.Concat(new byte[] { 255 }).ToArray());
        }

        /// <summary>Texture2DReader: Color format, one level, RGBA premultiplied.</summary>
        static void TextureData(BinaryWriter w, int width, int height, Func<int, byte[]> pixel)
        {
            // Surface format 0 is Color, followed by width, height and a level count of 1.
            w.Write(0);
            w.Write(width);
            w.Write(height);
            w.Write(1);
            // The single level holds four bytes per pixel, so 32 by 32 gives 4096 bytes.
            w.Write(width * height * 4);
            for (int i = 0; i < width * height; i++) w.Write(pixel(i));
        }

        /// <summary>SoundEffectReader: a tenth of a second of 16-bit mono silence at 22050 Hz.</summary>
        static void Silence(BinaryWriter w)
        {
            // 22050 / 10 gives 2205 frames of two bytes each, 4410 bytes of data.
            const int rate = 22050, frames = rate / 10;
            // 18 is the length of the wave format block that follows: PCM tag 1, one channel, the
            // rate, rate * 2 = 44100 bytes per second, block align 2, 16 bits and no extra bytes.
            w.Write(18);
            w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16); w.Write((short)0);
            w.Write(frames * 2);
            w.Write(new byte[frames * 2]);
            // Loop start 0 and a loop length of all 2205 frames, then a duration of 100
            // milliseconds.
            w.Write(0);
            w.Write(frames);
            w.Write(100);
        }

        /// <summary>SongReader: the name of a silent .ogg beside the .xnb, then its duration.</summary>
        static void Song(string path)
        {
            string ogg = Path.ChangeExtension(path, ".ogg");
            // The silent .ogg is copied from the tool's own folder, replacing any .ogg of that
            // name.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "silence.ogg"), ogg, true);
            Write(path, new[] { "Microsoft.Xna.Framework.Content.SongReader", "Microsoft.Xna.Framework.Content.Int32Reader" }, w =>
            {
                // Only the file name is stored, so the .ogg must stay beside the .xnb.
                w.Write(Path.GetFileName(ogg));
                // The duration is an object of its own: 2 picks Int32Reader, then 1000
                // milliseconds.
                w.Write7BitEncodedInt(2);
                w.Write(1000);
            });
        }

        /// <summary>SpriteFontReader: printable ASCII of DejaVu Sans, baked at a size fitting the font's use.</summary>
        static unsafe void Font(string path, string name)
        {
            // Pixel sizes: TitleFont 72; names containing Splash or Presents get 24 if they end in
            // Small, otherwise 36; all other fonts 22.
            float size = name == "TitleFont" ? 72 : name.Contains("Splash") || name.Contains("Presents") ? (name.EndsWith("Small") ? 24 : 36) : 22;
            // The font comes from a fixed system path, so File.ReadAllBytes throws where DejaVu
            // Sans is not installed there.
            byte[] ttf = File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf");
            // 95 characters from 32 cover space through tilde, baked into one 1024 by 1024
            // single-channel bitmap.
            const int first = 32, count = 95, side = 1024;
            byte[] alpha = new byte[side * side];
            var chars = new StbTrueType.stbtt_bakedchar[count];
            fixed (byte* font = ttf) fixed (byte* pixels = alpha) fixed (StbTrueType.stbtt_bakedchar* baked = chars)
            {
                StbTrueType.stbtt_BakeFontBitmap(font, 0, size, pixels, side, side, first, count, baked);
            }
            // yoff is a glyph's top relative to the baseline and is negative above it, so the
            // lowest value marks the highest glyph; a lowest yoff of -16.4 gives an ascent of 17.
            int ascent = (int)Math.Ceiling(-chars.Min(c => c.yoff));
            // 1.17 times the size, rounded up: 22 gives 26 and 72 gives 85.
            int lineSpacing = (int)Math.Ceiling(size * 1.17f);
            string[] readers =
            {
                "Microsoft.Xna.Framework.Content.SpriteFontReader", "Microsoft.Xna.Framework.Content.Texture2DReader",
                "Microsoft.Xna.Framework.Content.ListReader`1[[Microsoft.Xna.Framework.Rectangle]]", "Microsoft.Xna.Framework.Content.RectangleReader",
                "Microsoft.Xna.Framework.Content.ListReader`1[[System.Char]]", "Microsoft.Xna.Framework.Content.CharReader",
                "Microsoft.Xna.Framework.Content.ListReader`1[[Microsoft.Xna.Framework.Vector3]]", "Microsoft.Xna.Framework.Content.Vector3Reader",
            };
            Write(path, readers, w =>
            {
                // 2 picks Texture2DReader; each coverage value fills all four channels, giving
                // white glyphs with premultiplied alpha.
                w.Write7BitEncodedInt(2);
                TextureData(w, side, side, i => new[] { alpha[i], alpha[i], alpha[i], alpha[i] });
                // Each list is its reader index, the count of 95, then one entry per character in
                // the same order, so the four lists stay aligned by position.
                Action<int, Action<StbTrueType.stbtt_bakedchar, char>> list = (reader, item) =>
                {
                    w.Write7BitEncodedInt(reader);
                    w.Write(count);
                    for (int i = 0; i < count; i++) item(chars[i], (char)(first + i));
                };
                list(3, (c, ch) => { w.Write((int)c.x0); w.Write((int)c.y0); w.Write(c.x1 - c.x0); w.Write(c.y1 - c.y0); });
                // Cropping sets each glyph in a cell one line high: with yoff -12 and ascent 17
                // the glyph starts 5 pixels below the top, so all glyphs share one baseline.
                list(3, (c, ch) => { w.Write(0); w.Write(ascent + (int)Math.Round(c.yoff)); w.Write(c.x1 - c.x0); w.Write(lineSpacing); });
                list(5, (c, ch) => w.Write(ch));
                w.Write(lineSpacing);
                w.Write(0f);
                // Kerning is left bearing, width and right bearing, the right bearing taking the
                // rest of the advance so the three sum to xadvance.
                list(7, (c, ch) => { w.Write(c.xoff); w.Write((float)(c.x1 - c.x0)); w.Write(c.xadvance - c.xoff - (c.x1 - c.x0)); });
                // A default character exists and is '?', shown for characters outside the baked
                // range.
                w.Write(true);
                w.Write('?');
            });
        }

        /// <summary>
        /// EffectReader: an MGFX (version 10, OpenGL) effect with technique "Colored", drawing each
        /// vertex in xColor, lit by xLightDirection when xEnableLighting is set. The GLSL is below.
        /// </summary>
        static void Effect(BinaryWriter w)
        {
            // Uniform registers 0, 4 and 8 hold the three matrices, 12 the colour, 13 the light
            // direction and 14 the switch. With lighting on, brightness is 0.2 plus 0.8 times how
            // far the normal faces the light: 1.0 facing it, 0.2 facing away. The last lines apply
            // posFixup and map z from 0..w to -w..w.
            const string vertex =
                "uniform vec4 vs_uniforms_vec4[15];\n" +
                "uniform vec4 posFixup;\n" +
                "attribute vec4 vs_v0;\n" +
                "attribute vec4 vs_v1;\n" +
                "varying vec4 vFrontColor;\n" +
                "vec4 mul(vec4 v, int m) { return vec4(dot(v, vs_uniforms_vec4[m]), dot(v, vs_uniforms_vec4[m + 1]), dot(v, vs_uniforms_vec4[m + 2]), dot(v, vs_uniforms_vec4[m + 3])); }\n" +
                "void main() {\n" +
                "  gl_Position = mul(mul(mul(vec4(vs_v0.xyz, 1.0), 0), 4), 8);\n" +
                "  vec3 normal = normalize(mul(vec4(vs_v1.xyz, 0.0), 0).xyz);\n" +
                "  float light = vs_uniforms_vec4[14].x > 0.5 ? clamp(dot(normal, -normalize(vs_uniforms_vec4[13].xyz)), 0.0, 1.0) * 0.8 + 0.2 : 1.0;\n" +
                "  vFrontColor = vec4(vs_uniforms_vec4[12].rgb * light, vs_uniforms_vec4[12].a);\n" +
                "  gl_Position.y = gl_Position.y * posFixup.y;\n" +
                "  gl_Position.xy += posFixup.zw * gl_Position.ww;\n" +
                "  gl_Position.z = gl_Position.z * 2.0 - gl_Position.w;\n" +
                "}\n";
            const string pixel = "varying vec4 vFrontColor;\nvoid main() { gl_FragColor = vFrontColor; }\n";
            var blob = new BinaryWriter(new MemoryStream());
            blob.Write(Encoding.ASCII.GetBytes("MGFX"));
            blob.Write((byte)10);
            blob.Write((byte)0);
            blob.Write((vertex + pixel).GetHashCode());
            // One constant buffer: parameters 0-5 at their offsets in vs_uniforms_vec4.
            blob.Write(1);
            blob.Write("vs_uniforms_vec4");
            blob.Write((short)(15 * 16));
            // Byte offsets at 16 per register: 0, 64 and 128 are registers 0, 4 and 8, and 192,
            // 208 and 224 are 12, 13 and 14, so parameter i below lands where the GLSL reads it.
            int[] offsets = { 0, 64, 128, 192, 208, 224 };
            blob.Write(offsets.Length);
            for (int i = 0; i < offsets.Length; i++) { blob.Write(i); blob.Write((ushort)offsets[i]); }
            // Two shaders: the vertex one, flagged true, with no samplers, constant buffer 0 and
            // two attributes; then the pixel one with none of these.
            blob.Write(2);
            blob.Write(true);
            blob.Write(Encoding.ASCII.GetByteCount(vertex));
            blob.Write(Encoding.ASCII.GetBytes(vertex));
            blob.Write((byte)0);
            blob.Write((byte)1); blob.Write((byte)0);
            blob.Write((byte)2);
            // Attributes bind by usage: vs_v0 to position (0) and vs_v1 to normal (3).
            blob.Write("vs_v0"); blob.Write((byte)0); blob.Write((byte)0); blob.Write((short)0);
            blob.Write("vs_v1"); blob.Write((byte)3); blob.Write((byte)0); blob.Write((short)0);
            blob.Write(false);
            blob.Write(Encoding.ASCII.GetByteCount(pixel));
            blob.Write(Encoding.ASCII.GetBytes(pixel));
            blob.Write((byte)0);
            blob.Write((byte)0);
            blob.Write((byte)0);
            // Parameters: class (scalar 0, vector 1, matrix 2), type (bool 1, single 3), rows, columns.
            var parameters = new (string Name, byte Class, byte Type, byte Rows, byte Columns)[]
            {
                ("xWorld", 2, 3, 4, 4), ("xView", 2, 3, 4, 4), ("xProjection", 2, 3, 4, 4),
                ("xColor", 1, 3, 1, 4), ("xLightDirection", 1, 3, 1, 3), ("xEnableLighting", 0, 1, 1, 1),
            };
            // Every parameter has no semantic or annotations and starts at zero, so until set
            // xColor is (0, 0, 0, 0) and lighting is off.
            blob.Write(parameters.Length);
            foreach (var p in parameters)
            {
                blob.Write(p.Class); blob.Write(p.Type); blob.Write(p.Name); blob.Write("");
                blob.Write(0); blob.Write(p.Rows); blob.Write(p.Columns); blob.Write(0); blob.Write(0);
                for (int i = 0; i < p.Rows * p.Columns; i++) blob.Write(0f);
            }
            // One technique, Colored, with one pass using shader 0 for vertices and shader 1 for
            // pixels, and no render states of its own.
            blob.Write(1);
            blob.Write("Colored");
            blob.Write(0);
            blob.Write(1);
            blob.Write("Pass0");
            blob.Write(0);
            blob.Write(0);
            blob.Write(1);
            blob.Write(false); blob.Write(false); blob.Write(false);
            blob.Write(Encoding.ASCII.GetBytes("MGFX"));
            byte[] data = ((MemoryStream)blob.BaseStream).ToArray();
            // The reader takes the blob as a length-prefixed byte array.
            w.Write(data.Length);
            w.Write(data);
        }

        /// <summary>ModelReader: one bone, one mesh, an octahedron of 24 vertices with face normals.</summary>
        static void Model(string path)
        {
            // Corners of the square around the z axis; each face joins two neighbours and an apex
            // at z = 1 or -1, giving 4 upper and 4 lower triangles.
            float[][] corners = { new float[] { 1, 0, 0 }, new float[] { 0, 1, 0 }, new float[] { -1, 0, 0 }, new float[] { 0, -1, 0 } };
            var vertices = new List<float>();
            foreach (float z in new[] { 1f, -1f })
            {
                for (int i = 0; i < 4; i++)
                {
                    float[] a = corners[i], b = corners[(i + 1) % 4], apex = { 0, 0, z };
                    // The normal is the face centroid (a + b + apex) / 3, pointing out through the
                    // face; corners (1,0,0), (0,1,0) and apex (0,0,1) give (1/3, 1/3, 1/3), not
                    // unit length.
                    var normal = new[] { (a[0] + b[0]) / 3, (a[1] + b[1]) / 3, z / 3 };
                    // Clockwise seen from outside.
                    foreach (float[] p in z > 0 ? new[] { apex, b, a } : new[] { apex, a, b })
                    {
                        // Six floats per vertex, position then normal: 144 floats at a 24-byte
                        // stride.
                        vertices.AddRange(p);
                        vertices.AddRange(normal);
                    }
                }
            }
            string[] readers =
            {
                "Microsoft.Xna.Framework.Content.ModelReader", "Microsoft.Xna.Framework.Content.StringReader",
                "Microsoft.Xna.Framework.Content.VertexBufferReader", "Microsoft.Xna.Framework.Content.VertexDeclarationReader",
                "Microsoft.Xna.Framework.Content.IndexBufferReader", "Microsoft.Xna.Framework.Content.BasicEffectReader",
            };
            Write(path, readers, w =>
            {
                float[] identity = { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
                // One bone, named through StringReader (reader 2), with an identity transform,
                // parent reference 0 for none and no children.
                w.Write(1u);
                w.Write7BitEncodedInt(2); w.Write("Root");
                foreach (float f in identity) w.Write(f);
                w.Write((byte)0); w.Write(0u);
                // One mesh on bone reference 1, with a bounding sphere at the origin of radius 1,
                // which touches every corner.
                w.Write(1);
                w.Write7BitEncodedInt(2); w.Write("Crystal");
                w.Write((byte)1);
                w.Write(0f); w.Write(0f); w.Write(0f); w.Write(1f);
                // Null mesh tag, then one part: vertex offset 0, 24 vertices, start index 0 and 8
                // triangles.
                w.Write7BitEncodedInt(0);
                w.Write(1);
                w.Write(0); w.Write(24); w.Write(0); w.Write(8);
                w.Write7BitEncodedInt(0);
                // The part's vertex buffer, index buffer and effect refer to shared resources 1 to
                // 3, hence the count of 3 given to Write.
                w.Write7BitEncodedInt(1); w.Write7BitEncodedInt(2); w.Write7BitEncodedInt(3);
                // Root bone reference 1, then a null model tag.
                w.Write((byte)1);
                w.Write7BitEncodedInt(0);
                // Shared resources: vertex buffer, index buffer, effect.
                w.Write7BitEncodedInt(3);
                // After reader 3, the declaration has stride 24 and two Vector3 elements (format
                // 2): position at offset 0 and normal (usage 3) at 12.
                w.Write(24); w.Write(2);
                w.Write(0); w.Write(2); w.Write(0); w.Write(0);
                w.Write(12); w.Write(2); w.Write(3); w.Write(0);
                w.Write(24u);
                foreach (float f in vertices) w.Write(f);
                // Reader 5: 16-bit indices, 48 bytes holding 0 to 23, so each vertex is used once.
                w.Write7BitEncodedInt(5);
                w.Write(true); w.Write(48);
                for (short i = 0; i < 24; i++) w.Write(i);
                // Reader 6: no texture, white diffuse, emissive and specular colours, specular
                // power 16, alpha 1, vertex colours off.
                w.Write7BitEncodedInt(6);
                w.Write("");
                for (int i = 0; i < 9; i++) w.Write(1f);
                w.Write(16f); w.Write(1f); w.Write(false);
            }, 3);
        }
    }
}
