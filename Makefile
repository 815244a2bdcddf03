SHELL = /bin/bash
MCS = mcs -sdk:4.5 -r:System.Web.dll -t:library
STUB = src/bin/Bestcomy.Web.Controls.Upload.dll
# Runs the page on mono's FastCGI server behind nginx, both on 127.0.0.1, until stopped.
SERVE = fastcgi-mono-server4 /applications=/:$(CURDIR)/src/ /socket=tcp:127.0.0.1:9000 & F=$$!; \
	nginx -p $$(mktemp -d)/ -c $(CURDIR)/nginx.conf -e stderr & N=$$!; trap 'kill $$F $$N' EXIT

all: src/bin/NeatUpload_Progressone.dll

$(STUB): stubs/Progress.cs
	mkdir -p src/bin
	$(MCS) -out:$@ $<

src/bin/NeatUpload_Progressone.dll: src/*.cs $(STUB)
	$(MCS) -out:$@ -r:$(STUB) src/*.cs

run: all
	$(SERVE); wait

test: all
	export TMPDIR=$$(mktemp -d); $(SERVE); bash test/page.sh

.PHONY: all run test
